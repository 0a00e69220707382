/*
 * Cycles battle speed between 0 and 1, shown by the speed_1 and speed_1_5 sprites, keeping the
 * choice in the static bDoubleSpeed and saving it under "BattleSpeed". While BattleMgr.bLockBtn is
 * set or GetFinalactive reports an open MaxFinalSkillMgr or TouchGageMgr, a click only changes the
 * stored value and icon, and Update writes it into m_iSpeedBattle once neither holds. Otherwise
 * the click writes it at once and shows a help message. The button is hidden in tutorial stages.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpeedUpBattleBtn : MonoBehaviour
{
    public Image autoBtn;
    public Sprite speed_1Img;
    public Sprite speed_1_5Img;

    public GameObject lightImg;

    public BattleHelpInfo descObj;
    public Text descText;

    /// <summary>
    /// Int speed step, 0 or 1 after any click; static, so it is shared across instances and
    /// reloaded from m_iSpeedBattle in Start.
    /// </summary>
    static int bDoubleSpeed = 0;

    // Use this for initialization
    void Start()
    {
        if (EpicTales.s_Instance.stageInfo.stageType == eStageType.tutorial)
        {
            gameObject.SetActive(false);
        }

        bDoubleSpeed = BattleMgr.s_Instance.m_iSpeedBattle;
        // Values other than 0 and 1 leave the sprite and light as they are.
        switch (bDoubleSpeed)
        {
            case 0:
                autoBtn.sprite = speed_1Img;
                lightImg.SetActive(false);
                break;
            case 1:
                autoBtn.sprite = speed_1_5Img;
                lightImg.SetActive(true);
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!BattleMgr.s_Instance.bLockBtn && !GetFinalactive() && BattleMgr.s_Instance.m_iSpeedBattle != bDoubleSpeed)
        {
            BattleMgr.s_Instance.m_iSpeedBattle = bDoubleSpeed;
        }

        // A difference left here means the apply is held back, so the icon shows the pending
        // value.
        if (BattleMgr.s_Instance.m_iSpeedBattle != bDoubleSpeed)
        {
            switch (bDoubleSpeed)
            {
                case 0:
                    autoBtn.sprite = speed_1Img;
                    lightImg.SetActive(false);
                    break;
                case 1:
                    autoBtn.sprite = speed_1_5Img;
                    lightImg.SetActive(true);
                    break;
            }
        }
    }

    public void OnClick()
    {
        if (BattleMgr.s_Instance.IsGameOver())
            return;

        if (BattleMgr.s_Instance.bLockBtn || GetFinalactive())
        {
            // Wraps at 2: 0 becomes 1 and 1 becomes 0; a larger loaded value such as 3 also wraps
            // to 0.
            bDoubleSpeed++;
            if (bDoubleSpeed >= 2)
                bDoubleSpeed = 0;

            switch (bDoubleSpeed)
            {
                case 0:
                    autoBtn.sprite = speed_1Img;
                    lightImg.SetActive(false);
                    break;
                case 1:
                    autoBtn.sprite = speed_1_5Img;
                    lightImg.SetActive(true);
                    break;
            }

            PlayerPrefsMgr.SaveValue("BattleSpeed", bDoubleSpeed);
        }
        else
        {
            bDoubleSpeed++;
            if (bDoubleSpeed >= 2)
                bDoubleSpeed = 0;

            BattleMgr.s_Instance.m_iSpeedBattle = bDoubleSpeed;

            switch (BattleMgr.s_Instance.m_iSpeedBattle)
            {
                case 0:
                    autoBtn.sprite = speed_1Img;
                    lightImg.SetActive(false);

                    ShowDesc(false);
                    break;
                case 1:
                    autoBtn.sprite = speed_1_5Img;
                    lightImg.SetActive(true);

                    ShowDesc(true);
                    break;
            }

            PlayerPrefsMgr.SaveValue("BattleSpeed", bDoubleSpeed);
        }
    }

    bool GetFinalactive()
    {
        // && binds tighter than ||, so this is true when either manager exists and its own
        // GameObject is activeSelf.
        if (MaxFinalSkillMgr.s_Instance != null && MaxFinalSkillMgr.s_Instance.gameObject.activeSelf || TouchGageMgr.s_Instance != null && TouchGageMgr.s_Instance.gameObject.activeSelf)
            return true;
        return false;
    }

    void ShowDesc(bool bOn)
    {
        if (descObj == null)
            return;
        if (bOn)
        {
            descText.text = Translation.GetStr(446);
        }
        else
        {
            descText.text = Translation.GetStr(447);
        }
        descObj.ShowHelpInfo(1f);
    }

    void ShowDesc2()
    {
        if (descObj == null)
            return;
        descText.text = Translation.GetStr(6106);
        descObj.ShowHelpInfo(1f);
    }
}
