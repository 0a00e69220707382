/*
 * Each time the object is enabled, fades every Graphic in m_TargetList from transparent to opaque
 * over m_Time real seconds, keeping each color's RGB. After the fade, Update raises any alpha
 * below 1 back to 1 every frame. SetText sets textObj's text and the fade length.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuideAnimation : MonoBehaviour
{
    public Graphic[] m_TargetList;
    public Text textObj;

    private float lastRealTime;
    private float m_Time = 0.5f;
    private float m_fActTime;

    void OnEnable()
    {
        m_fActTime = m_Time;
        lastRealTime = TimeManager.realtimeSinceStartup;

        // Alpha is zeroed on enable so the fade starts from fully transparent.
        for (int i = 0; i < m_TargetList.Length; ++i )
        {
            m_TargetList[i].color = new Color(m_TargetList[i].color.r, m_TargetList[i].color.g, m_TargetList[i].color.b, 0.0f);
        }
    }

    // Use this for initialization
    void Awake()
    {
    }

    // Use this for initialization
    void Start ()
    {
        
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (m_fActTime > 0.0f)
        {
            m_fActTime -= TimeManager.realtimeSinceStartup - lastRealTime;
            lastRealTime = TimeManager.realtimeSinceStartup;

            for (int i = 0; i < m_TargetList.Length; ++i)
            {
                // Alpha is the elapsed fraction; for example, with m_Time 0.5 and 0.2 s left,
                // alpha is 1 - 0.2/0.5 = 0.6.
                m_TargetList[i].color = new Color(m_TargetList[i].color.r, m_TargetList[i].color.g, m_TargetList[i].color.b, 1.0f - (m_fActTime / m_Time));
            }
        }
        else
        {
            for (int i = 0; i < m_TargetList.Length; ++i)
            {
                if(m_TargetList[i].color.a < 1)
                {
                    m_TargetList[i].color = new Color(m_TargetList[i].color.r, m_TargetList[i].color.g, m_TargetList[i].color.b, 1.0f);
                }
            }
        }
    }

    public void SetText(string text, float fedeTime = 0.5f)
    {
        // m_Time is also the divisor in Update, so a change takes full effect from the next
        // OnEnable.
        m_Time = fedeTime;
        textObj.text = text;
    }
}
