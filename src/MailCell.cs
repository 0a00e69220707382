/*
 * Shows one mail entry in the list. SettingCell, reached through OnVisible, stores the post and
 * fills in a fixed icon, the title, the sender, the remaining time and the receipt mark. Update
 * keeps the time text current, and Click opens the detail popup for the stored post.
 */
using UnityEngine;
using UnityEngine.UI;

public class MailCell : MonoBehaviour
{
    public Image mi_Icon;
    public Image mi_Receipt;
    public Text mt_Title1;
    public Text mt_Title2;
    public Text mt_Title3;

    private PostSystem.Post m_Post;
	// Use this for initialization
	void Start () 
    {
	}

    // Update is called once per frame
	void Update()
	{
        // The time is recomputed every frame from the stored end time and cut to whole seconds, so
        // the countdown moves without setting the cell again; SettingCell must have run first.
        mt_Title3.text = EpicTales.s_Instance.RemainTimeToString2((int)PostMgr.s_Instance.GetRemainTime(m_Post.endTime).TotalSeconds);
	}

    public void OnVisible(PostSystem.Post info)
    {
        SettingCell(info);
    }

    public void SettingCell(PostSystem.Post info)
    {
        m_Post = info;

        mi_Icon.sprite = EpicTales.s_Instance.getMissionIcon(1);
        mt_Title1.text = m_Post.title;
        mt_Title2.text = m_Post.sName;
        mt_Title3.text = EpicTales.s_Instance.RemainTimeToString2((int)PostMgr.s_Instance.GetRemainTime(m_Post.endTime).TotalSeconds);
        // The receipt mark shows only when bTakeAttach is set, and MailMenu.GetMailBtn deletes
        // such posts instead of taking them.
        if(m_Post.bTakeAttach)
        {
            mi_Receipt.enabled = true;
        }
        else
        {
            mi_Receipt.enabled = false;
        }
    }

    public void Click()
    {
        UIManager.s_Instance.ShowPopup(POPUPNAME_E.MailDetailPopup);
        UIManager.s_Instance.m_MailDetailPopup.SettingPopup(m_Post);
    }
}
