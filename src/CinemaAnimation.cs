/*
 * Slides a UI bar vertically into place when its GameObject is enabled, and back out when
 * SetDisable is called. Each slide takes m_Time (0.2) seconds of TimeManager real time, so
 * Time.timeScale does not slow it. OnEnable and SetDisable restart the countdown and set bEnable
 * to pick the direction; Update then lerps anchoredPosition until the countdown ends, snaps to the
 * exact end value and stops. bTop selects mirrored offsets, and only the top bar reports
 * completion: to tutorialMgr when its GameObject is active, otherwise to
 * m_BannerPopupMgr.BannerBuyPopup when that manager exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class CinemaAnimation : MonoBehaviour
{
    public RectTransform cinemaImg;

    private float lastRealTime;
    /// <summary>
    /// Slide length in real seconds, and also the divisor that turns the remaining time into 0-to-1
    /// progress.
    /// </summary>
    private float m_Time = 0.2f;
    private float m_fActTime;

    private bool bUpdate;

    public float endPos = 36.0f;
    /// <summary>
    /// The top bar moves between +startPos and -endPos, and the bottom bar between the negated
    /// values.
    /// </summary>
    private float startPos = 150.0f;
    public bool bTop;

    private bool bEnable;

    void OnEnable()
    {
        bEnable = true;

        if (bTop)
        {
            // The bar is placed at its start offset first, so the slide-in begins there even if a
            // slide-out was cut short.
            cinemaImg.anchoredPosition = new Vector2(0, startPos);
        }
        else
        {
            cinemaImg.anchoredPosition = new Vector3(0, -startPos);
        }

        m_fActTime = m_Time;
        lastRealTime = TimeManager.realtimeSinceStartup;

        bUpdate = true;
    }

    void Start()
    {
        
	}
	
	void Update()
    {
        if (!bUpdate)
        {
            return;
        }

        if (m_fActTime > 0.0f)
        {
            // lastRealTime must be refreshed in the same step, or the next frame would subtract
            // the same interval again.
            m_fActTime -= TimeManager.realtimeSinceStartup - lastRealTime;
            lastRealTime = TimeManager.realtimeSinceStartup;

            if(bEnable)
            {
                if (bTop)
                {
                    // Example: with 0.05 s left of 0.2, progress is 0.75, so the top bar sits at
                    // Lerp(150, -36, 0.75) = 10.5. Once the countdown goes negative, Mathf.Lerp
                    // clamps the progress to 1.
                    float lerp = Mathf.Lerp(startPos, -endPos, 1.0f - (m_fActTime / m_Time));
                    cinemaImg.anchoredPosition = new Vector3(0, lerp);
                }
                else
                {
                    float lerp = Mathf.Lerp(-startPos, endPos , 1.0f - (m_fActTime / m_Time));
                    cinemaImg.anchoredPosition = new Vector3(0, lerp);
                }
            }
            else
            {
                if (bTop)
                {
                    float lerp = Mathf.Lerp(-endPos, startPos, 1.0f - (m_fActTime / m_Time));
                    cinemaImg.anchoredPosition = new Vector3(0, lerp);
                }
                else
                {
                    float lerp = Mathf.Lerp(endPos, -startPos, 1.0f - (m_fActTime / m_Time));
                    cinemaImg.anchoredPosition = new Vector3(0, lerp);
                }
            }

            // The last frame can overshoot, so the position is snapped to the exact end value
            // before callbacks run, and bUpdate stops further updates.
            if (m_fActTime <= 0.0f)
            {
                if(bEnable)
                {
                    if (bTop)
                    {
                        cinemaImg.anchoredPosition = new Vector3(0, -endPos);

                        if(EpicTales.s_Instance.tutorialMgr.gameObject.activeSelf)
                            EpicTales.s_Instance.tutorialMgr.SetCinemaInFinish();
                        else if (EpicTales.s_Instance.m_BannerPopupMgr != null)
                            EpicTales.s_Instance.m_BannerPopupMgr.BannerBuyPopup.SetCinemaInFinish();
                    }
                    else
                    {
                        cinemaImg.anchoredPosition = new Vector3(0, endPos);
                    }
                }
                else
                {
                    if (bTop)
                    {
                        cinemaImg.anchoredPosition = new Vector3(0, startPos);

                        if(EpicTales.s_Instance.tutorialMgr.gameObject.activeSelf)
                            EpicTales.s_Instance.tutorialMgr.SetCinemaOutFinish();
                        else if (EpicTales.s_Instance.m_BannerPopupMgr != null)
                            EpicTales.s_Instance.m_BannerPopupMgr.BannerBuyPopup.SetCinemaOutFinish();
                    }
                    else
                    {
                        cinemaImg.anchoredPosition = new Vector3(0, -startPos);
                    }
                }

                m_fActTime = 0.0f;
                bUpdate = false;
            }
        }
    }

    /// <summary>
    /// The slide-out lerp starts at the shown offset rather than the current position, so calling
    /// this mid slide-in moves the bar there first.
    /// </summary>
    public void SetDisable()
    {
        bEnable = false;
        m_fActTime = m_Time;
        lastRealTime = TimeManager.realtimeSinceStartup;

        bUpdate = true;
    }
}
