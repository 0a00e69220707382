/*
 * Holds references for the level select button and its elite and hero variants, with their texts,
 * lock images and enabled or disabled background sprites. It only declares fields and has no
 * methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldMapLevelSelect : MonoBehaviour
{
    public Image levelSelectBtnImage;
    public LocalizedText levelSelectBtnText;
    public Image normalBtnImage;
    public Image eliteBtnImage;
    public Image eliteLockImage;
    public LocalizedText eliteBtnText;
    public Image heroLockImage;
    public Image herobtnImage;
    public LocalizedText heroBtnText;

    private Sprite eliteDisableBG;

    private Sprite eliteEnableBG;

    private Sprite heroDisableBG;

    private Sprite heroEnableBG;

    private bool bOpen = false;

    int maxActCnt;
}
