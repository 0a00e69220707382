/*
 * Keeps an Image visible for m_Time seconds after each enable, optionally blinking its alpha along
 * a sine curve, then fades it to zero over the last m_delayTime seconds. Excute resets the
 * countdowns and makes the Image opaque. Update counts down either by frame delta time or by the
 * change in TimeManager.realtimeSinceStartup, depending on useRealTime.
 */
using UnityEngine;
using UnityEngine.UI;

public class MaxFinalAnimation : MonoBehaviour
{
    public float m_Time = 0;

    public float m_delayTime = 0;

    public bool m_bTwinkling = false;

    public float m_twinklingTime = 0;

    private float m_fTwinklingTime = 0.1f;

    private float m_fActTime = 0;

    private float m_fStart = 0;

    private float m_fEnd = 0;

    private Image m_Sprite = null;

    public bool useRealTime = false;

    private float lastRealTime = 0;

    void OnEnable()
    {
        Excute();
    }

    public void Excute()
    {
        Init();

        m_Sprite = gameObject.GetComponent<Image>();

        m_Sprite.color = new Color(m_Sprite.color.r, m_Sprite.color.g, m_Sprite.color.b, 1);

        m_fActTime = m_Time;

        m_fTwinklingTime = m_twinklingTime;
    }

    public void Init()
    {
        // Baseline for the real-time step; Update measures each frame's elapsed time from it and
        // then refreshes it.
        lastRealTime = TimeManager.realtimeSinceStartup;
    }

    void Update()
    {
        if (m_fActTime > 0)
        {
            if (useRealTime)
            {
                m_fActTime -= (TimeManager.realtimeSinceStartup - lastRealTime);

                m_fTwinklingTime -= (TimeManager.realtimeSinceStartup - lastRealTime);
            }
            else
            {
                m_fActTime -= Time.deltaTime;

                m_fTwinklingTime -= Time.deltaTime;
            }

            // Refreshed on both paths, so turning useRealTime on later does not subtract a long
            // stale interval.
            lastRealTime = TimeManager.realtimeSinceStartup;

            float value = 1;
            // Above m_delayTime the Image stays at full alpha unless blinking; within the final
            // m_delayTime seconds it fades.
            if (m_fActTime > m_delayTime)
            {
                if (m_bTwinkling)
                {
                    // As the blink countdown runs from m_twinklingTime to 0, the angle goes from
                    // 180 to 0 degrees and the alpha rises from 0 to 1 and back; halfway it is sin
                    // 90° = 1.
                    value = Mathf.Sin(Mathf.Lerp(180, 0, 1 - m_fTwinklingTime / m_twinklingTime) * Mathf.Deg2Rad);

                    m_Sprite.color = new Color(m_Sprite.color.r, m_Sprite.color.g, m_Sprite.color.b, value);

                    if (m_fTwinklingTime <= 0)
                    {
                        m_fTwinklingTime = m_twinklingTime;
                    }
                }
            }
            else
            {
                // Alpha follows the share of m_delayTime left: with m_delayTime 2 and 0.5 s
                // remaining, t is 0.75 and the alpha is 0.25.
                value = Mathf.Lerp(1f, 0f, 1 - m_fActTime / m_delayTime);

                m_Sprite.color = new Color(m_Sprite.color.r, m_Sprite.color.g, m_Sprite.color.b, value);
                if (m_fActTime <= 0)
                {
                    // Forces zero once the countdown ends; after that Update skips all work
                    // because m_fActTime is no longer positive.
                    m_Sprite.color = new Color(m_Sprite.color.r, m_Sprite.color.g, m_Sprite.color.b, 0);
                }
            }
        }
    }
}
