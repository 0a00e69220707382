/*
 * Toggles a sliding submenu. Each click flips the open flag, swaps the button sprite and plays the
 * content animation forward or in reverse. Update hides the scroll rect once a reverse play has
 * finished. Clicks are ignored while the animation is playing.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlidingMenuBtn : MonoBehaviour
{
    public GameObject mg_ScrollRect;
    public PositionAnimation m_Contents;
    public Image mi_BtnImage;
    public Sprite[] msp_SubMenuBtn;

    private bool mb_OpenState;
    private bool mb_CloseState;

    void Start()
    {
        mb_OpenState = false;

        mi_BtnImage.sprite = msp_SubMenuBtn[1];
    }

    public void ClickSlidingBtn()
    {
        if (m_Contents.mb_IsPlay == true)
        {
            return;
        }

        mb_OpenState = !mb_OpenState;

        if (mb_OpenState)
        {
            mi_BtnImage.sprite = msp_SubMenuBtn[0];
        }
        else
        {
            mi_BtnImage.sprite = msp_SubMenuBtn[1];
        }

        StartSlidingAni();
    }

    private void StartSlidingAni()
    {
        // A true open flag plays in reverse and marks the rect to be hidden. A false flag shows
        // the rect first and then plays forward.
        if (mb_OpenState == true)
        {
            mb_CloseState = true;
            m_Contents.ReversPlay();
        }
        else
        {
            mg_ScrollRect.SetActive(true);
            m_Contents.Play();
            mb_CloseState = false;
        }
    }

    void Update()
    {
        if (mb_CloseState == false || m_Contents.mb_IsPlay == true ||
            mg_ScrollRect.activeSelf == false)
        {
            return;
        }

        mg_ScrollRect.SetActive(false);
    }
}
