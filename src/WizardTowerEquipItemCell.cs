/*
 * Handles a timed press. Push starts a timer, and once mf_PushTime seconds of scaled time have
 * passed, mg_Info is shown again. A Click inside that window also shows mg_Select, and every Click
 * hides mg_Info.
 */
using UnityEngine;
public class WizardTowerEquipItemCell : MonoBehaviour
{
    public GameObject mg_Select;

    public GameObject mg_Info;
    
    private bool mb_Push;
    private float mf_PushFrame;
    private float mf_PushTime = 2;

    public void Push()
    {
        mb_Push = true;
        mf_PushFrame = 0;
    }

    public void Click()
    {
        if (mb_Push) {
            mg_Select.SetActive(true);
        }
        mg_Info.SetActive(false);
    }

    private void Update()
    {
        if (mb_Push) {
            mf_PushFrame += Time.deltaTime;
            if (mf_PushFrame >= mf_PushTime) {
                mf_PushFrame = 0;
                mb_Push = false;

                mg_Info.SetActive(true);
            }
        }
    }
}
