/*
 * One icon in the portrait picker. OnVisible stores the entry, updates the selection mark and
 * loads the hero icon. ClickIcon stores the chosen number as the lord icon, refreshes every cell
 * and closes the picker.
 */
using UnityEngine;

public class UserPortraitCell : MonoBehaviour
{
    public UnityEngine.UI.Image charImage;
    public UnityEngine.UI.Image selectImage;

    UserPortraitCellInfo myInfo;

    public void OnVisible(UserPortraitCellInfo info)
    {
        myInfo = info;
        SetSelectImage();
        SettingCell();
    }

    void SettingCell()
    {
        // The lookup uses vNum as stored, including any 2000 offset added by the picker.
        charImage.sprite = EpicTales.s_Instance.getHeroIcon(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[myInfo.vNum].heroIcon);
    }

    public void SetSelectImage()
    {

        // Comparing modulo 2000 ignores the offset added for low grades, e.g. 2015 and 15 both
        // reduce to 15.
        if (MainUserInfo.sInstance.iSelectLordIcon % 2000 == myInfo.vNum % 2000)
        {
            selectImage.gameObject.SetActive(true);
        }
        else
        {
            selectImage.gameObject.SetActive(false);
        }
    }

    public void ClickIcon()
    {
        // This exact comparison, unlike the modulo check, treats 2015 and 15 as different icons.
        if (myInfo.vNum == MainUserInfo.sInstance.iSelectLordIcon) return;

        MainUserInfo.sInstance.iSelectLordIcon = myInfo.vNum;

        UIManager.s_Instance.m_ChangePortraitPopup.iconScroller.RefreshAll();

        UIManager.s_Instance.m_ChangePortraitPopup.HidePopup();
    }
}
