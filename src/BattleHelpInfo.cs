/*
 * Help popup that hides itself in Awake. After ShowHelpInfo it counts fActTime down each frame and
 * deactivates when the timer reaches zero. Calling ShowHelpInfo again restarts the timer.
 */
using UnityEngine;

public class BattleHelpInfo : MonoBehaviour
{
	private float fActTime = 1.0f;
    void Awake()
    {
        gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Update runs only while the object is active, so ShowHelpInfo(1) hides the popup after
        // about one second.
        if (fActTime > 0.0f)
        {
            fActTime -= Time.deltaTime;
            if (fActTime <= 0.0f)
            {
                gameObject.SetActive(false);
            }
        }
    }

    public void ShowHelpInfo(float fTime = 1.0f)
    {
        fActTime = fTime;
        gameObject.SetActive(true);
    }
}
