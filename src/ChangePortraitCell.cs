/*
 * Shows one portrait slot in a scroll list: OnVisible receives a ChangePortraitCellInfo, and
 * SettingCell turns its lock flag, hero flag and lock level into which overlays are visible. Every
 * refresh hides the pick and use marks, and SwitchClick is the public toggle for them.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangePortraitCell : MonoBehaviour {

    public Image charImage;
    public Image pickImage;
    public LocalizedText useText;
    public Transform lockTrans;
    public LocalizedText openLevelText;

    ChangePortraitCellInfo myInfo;

    public void OnVisible(ChangePortraitCellInfo info)
    {
        myInfo = info;
        SettingCell();
    }

    void SettingCell()
    {
        // Locked non-hero cells show the level, e.g. lockLevel 20 renders "Lv.20"; locked hero
        // cells still get the text written but keep it hidden.
        if (myInfo.bLock == true)
        {
            lockTrans.gameObject.SetActive(true);
            if (myInfo.bHero == true)
            {
                openLevelText.gameObject.SetActive(false);
            }
            else
            {
                openLevelText.gameObject.SetActive(true);
            }
            openLevelText.text = string.Format("Lv.{0}", myInfo.lockLevel);
            SwitchClick(false);
        }
        else
        {
            lockTrans.gameObject.SetActive(false);
            SwitchClick(false);
        }
    }

    public void SwitchClick(bool sw)
    {
        pickImage.gameObject.SetActive(sw);
        useText.gameObject.SetActive(sw);
    }
}

public class ChangePortraitCellInfo
{
    public int charVNum;
    public bool bLock;
    public int lockLevel;
    public bool bHero;
}
