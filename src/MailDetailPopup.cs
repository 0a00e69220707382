/*
 * Mail detail view. SettingPopup fills the title, body, sender, attachment slots and take/delete
 * buttons from a post and keeps that post. Update then refreshes the remaining-time text every
 * frame from the post's end time. A tooltip instance is created once from the shared ItemInfo
 * prefab and reused on later calls.
 */
using UnityEngine;

using UnityEngine.UI;

public class MailDetailPopup : UIPopup 
{
	public Text mt_Title = null;
	public Text mt_Body = null;
	public Text mt_Sender = null;
	public Text mt_EndTime = null;
	public GameObject[] btnObj = null;		// [0]get [1]del

	public MailRewardItem[] itemList;

	PostSystem.Post nowPost;

	private SubInfoTooltip toolTip = null;
	
	void Start()
	{

	}
	void Update()
	{
		// Update reads nowPost, so SettingPopup must run before the popup is enabled.
		mt_EndTime.text = EpicTales.s_Instance.RemainTimeToString2((int)PostMgr.s_Instance.GetRemainTime(nowPost.endTime).TotalSeconds);
	}
	public void HidePopup()
	{
		UIManager.s_Instance.HidePopup(POPUPNAME_E.MailDetailPopup);
	}
	public void SettingPopup(PostSystem.Post post)
	{
		// Instantiated only on the first call and parented under this popup so it moves with it.
		if (toolTip == null)
		{
			var prefab = EpicTales.s_Instance.ItemInfo;
			
			var go = GameObject.Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
			
			toolTip = go.transform.GetComponent<SubInfoTooltip>();
			toolTip.transform.SetParent(transform);
			toolTip.transform.localScale = Vector3.one;
		}
		toolTip.InitTooltip();
		nowPost = post;
		mt_Title.text = post.title;
		mt_Body.text = post.body;
		mt_Sender.text = post.sName;
		mt_EndTime.text = EpicTales.s_Instance.RemainTimeToString2((int)PostMgr.s_Instance.GetRemainTime(nowPost.endTime).TotalSeconds);

		if (post.bTakeAttach)	//받은 상태
		{
			// A post whose attachments were already taken swaps the get button for the delete
			// button.
			btnObj[0].SetActive(false);
			btnObj[1].SetActive(true);
		}
		else
		{
			btnObj[0].SetActive(true);
			btnObj[1].SetActive(false);
		}
		// Slots past the attachment count are cleared and hidden; e.g. 2 attachments with 5 slots
		// fill slots 0 and 1 and hide slots 2 to 4. Attachments beyond the slot count are not
		// shown.
		for(int i = 0; i < itemList.Length; i++)
		{
			if(i >= nowPost.postAttachList.Count)
			{
				itemList[i].EmptyItem();
				itemList[i].gameObject.SetActive(false);
			}
			else
			{
				// data0 is passed as the count to display.
				itemList[i].SettingItem(nowPost.postAttachList[i].vnum, nowPost.postAttachList[i].data0);
				itemList[i].gameObject.SetActive(true);
			}
		}
	}
	public void DelMail()
	{
		UIManager.s_Instance.m_MailMenu.GetMailBtn(nowPost);
	}
	public void GetMail()
	{
		UIManager.s_Instance.m_MailMenu.GetMailBtn(nowPost);
	}
}
