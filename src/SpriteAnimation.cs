/*
 * Reveals the imgObj objects one by one: all are hidden on enable, then one more is switched on
 * every fPlayTime seconds, until every object is showing and Update stops.
 */
using UnityEngine;

public class SpriteAnimation : MonoBehaviour
{
	public GameObject [] imgObj;
	public float fPlayTime = 0.1f;
    public bool useRealTime = false;

	private float m_fActTime;

    private float lastRealTime;

    private int nCnt;


    //---------------------------------------------------
    //-- Life Cycle Callbacks
    //---------------------------------------------------
    void OnEnable()
    {
        Init();

    }

    //---------------------------------------------------
    //-- 초기화
    //---------------------------------------------------
    public void Init()
    {
        for(int i=0; i<imgObj.Length; i++)
        {
            imgObj[i].SetActive(false);
        }

        lastRealTime = TimeManager.realtimeSinceStartup;
        nCnt = 0;

        m_fActTime = fPlayTime;
    }
	
	void Start()
	{
	}


	//---------------------------------------------------
	//-- MonoBehaviour Methods
	//---------------------------------------------------	
	void Update()
	{		
		if( nCnt >= imgObj.Length ) return;

		// With an fPlayTime of zero or less, this check fails from the start, so nothing is ever
		// revealed.
		if(m_fActTime > 0.0f)
		{
			if (useRealTime == true)
				m_fActTime -= (TimeManager.realtimeSinceStartup - lastRealTime);
			else
				m_fActTime -= Time.deltaTime;

			lastRealTime = TimeManager.realtimeSinceStartup;

			if(m_fActTime <= 0.0f)
			{
                nCnt++;
                // Re-activates every object up to nCnt, not just the new one. With three objects
                // and 0.1 s, one shows at 0.1 s, two at 0.2 s and all three at 0.3 s.
                for (int i = 0; i < nCnt; i++)
                {
                    imgObj[i].SetActive(true);
                }

				m_fActTime = fPlayTime;
			}
		}
	}
	
}
