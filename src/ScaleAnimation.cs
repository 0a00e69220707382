/*
 * Opens the object by growing its y scale from 0 to 1 over 0.1 real seconds when enabled, and
 * closes it by shrinking y from 1 to 0 after SetDialogueData. Opening and closing both end with
 * tutorialMgr.SetDescFinish, so that call arrives for either direction.
 */
using UnityEngine;

public class ScaleAnimation : MonoBehaviour {

    private float lastRealTime;
    private float m_Time = 0.1f;
    private float m_fActTime;

    private bool bUpdate;

    private GameObject animObj;

    private bool bEnable;

    void OnEnable()
    {
        bEnable = true;

        // The object is collapsed first so it does not appear at full height before the first
        // Update.
        this.gameObject.transform.localScale = new Vector3(1.0f, 0.0f, 1.0f);
        m_fActTime = m_Time;
        lastRealTime = TimeManager.realtimeSinceStartup;

        bUpdate = true;
    }

    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (!bUpdate)
        {
            return;
        }

        if (m_fActTime > 0.0f)
        {
            m_fActTime -= TimeManager.realtimeSinceStartup - lastRealTime;
            lastRealTime = TimeManager.realtimeSinceStartup;

            float yPos = 0.0f;
            if(bEnable)
            {
                // Example: with 0.025 s left of 0.1, y = 0.75.
                yPos = Mathf.Lerp(0.0f, 1.0f, 1.0f - (m_fActTime / m_Time));
            }
            else
            {
                yPos = Mathf.Lerp(1.0f, 0.0f, 1.0f - (m_fActTime / m_Time));
            }
            this.gameObject.transform.localScale = new Vector3(1.0f, yPos, 1.0f);

            if (m_fActTime <= 0.0f)
            {
                if(bEnable)
                {
                    this.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                }
                else
                {
                    this.gameObject.transform.localScale = new Vector3(1.0f, 0.0f, 1.0f);
                }

                m_fActTime = 0.0f;

                EpicTales.s_Instance.tutorialMgr.SetDescFinish();

                bUpdate = false;
            }
        }
	}

    public void SetDialogueData()
    {
        bEnable = false;

        // The scale is reset to full height so the close starts from 1 even if the opening was cut
        // short.
        this.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        m_fActTime = m_Time;
        lastRealTime = TimeManager.realtimeSinceStartup;

        bUpdate = true;
    }
}
