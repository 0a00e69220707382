/*
 * Slides the object's local x between ±1 and 0 over 0.25 real seconds. It slides in from the side
 * when enabled, and back out when SetDialogueData is called with enable false. fromType picks the
 * side and is read each frame, so setting it in the same frame as activation still steers the
 * slide-in. When a slide-out finishes, the object reports by hero ID if a CharObj is attached,
 * otherwise by GameObject name if the tutorial manager is active, otherwise to the banner popup.
 */
using UnityEngine;

public class MoveAnimation : MonoBehaviour {

    private float lastRealTime;
    private float m_Time = 0.25f;
    private float m_fActTime;

    private bool bUpdate;
    private eFromType fromType;

    private bool bEnable;

    void OnEnable()
    {
        bEnable = true;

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

            // The side offset is +1 for eRight and -1 for any other value, in the parent's local
            // units.
            float xPos = -1.0f;
            if (fromType == eFromType.eRight)
                xPos = 1.0f;

            if(bEnable)
            {
                float lerp = Mathf.Lerp(xPos, 0.0f, 1.0f - (m_fActTime / m_Time));
                // Only x is animated; y is kept and z is forced to 0.
                this.gameObject.transform.localPosition = new Vector3(lerp, this.gameObject.transform.localPosition.y, 0);
            }
            else
            {
                float lerp = Mathf.Lerp(0.0f, xPos, 1.0f - (m_fActTime / m_Time));
                this.gameObject.transform.localPosition = new Vector3(lerp, this.gameObject.transform.localPosition.y, 0);
            }

            if (m_fActTime <= 0.0f)
            {
                if(bEnable)
                {
                    this.gameObject.transform.localPosition = new Vector3(0.0f, this.gameObject.transform.localPosition.y, 0);
                }
                else
                {
                    // The object is left at the side offset, so a later OnEnable starts its
                    // slide-in from a consistent point.
                    this.gameObject.transform.localPosition = new Vector3(xPos, this.gameObject.transform.localPosition.y, 0);

                    if(gameObject.GetComponent<CharObj>() != null)
                    {
                        EpicTales.s_Instance.tutorialMgr.SetCharFinish(gameObject.GetComponent<CharObj>().baseObj.heroElement.heroID);
                    }
                    else if (EpicTales.s_Instance.tutorialMgr.gameObject.activeSelf)
                        EpicTales.s_Instance.tutorialMgr.SetNpcFinish(this.gameObject.name);
                    else if (EpicTales.s_Instance.m_BannerPopupMgr != null)
                        EpicTales.s_Instance.m_BannerPopupMgr.BannerBuyPopup.SetNpcFinish();
                }

                m_fActTime = 0.0f;

                bUpdate = false;
            }
        }
	}

    /// <summary>
    /// With enable true this only records the side, and OnEnable starts the slide-in; with false it
    /// restarts the 0.25 s countdown and moves x from 0 to the side.
    /// </summary>
    public void SetDialogueData(eFromType from, bool enable = true)
    {
        fromType = from;

        if(!enable)
        {
            bEnable = false;
            m_fActTime = m_Time;
            lastRealTime = TimeManager.realtimeSinceStartup;

            bUpdate = true;
        }
    }
}
