/*
 * Spawns a trail of item-icon copies that follow a target transform. ShowAfterImage looks up the
 * item icon and starts the coroutine. On each pass the coroutine places every hidden copy at the
 * target's current position, waits briefly after each one, and hides copies whose image alpha has
 * reached zero. The loop runs for 90% of the requested time; AllHide stops it and hides every
 * copy.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MaterialAffterImage : MonoBehaviour {

    public GameObject[] mg_AfterImages;

    Transform mt_Target;
    ItemElement m_ItemElement;
    Sprite m_Sp;
    float mf_Time;
    

	public void ShowAfterImage(Transform Target, int Vnum, float Time)
    {
        mt_Target = Target;
        m_ItemElement = EpicTales.s_Instance.m_protoDataMgr.itemElementDic[Vnum];
        m_Sp = EpicTales.s_Instance.getItemIcon(m_ItemElement.ItemIcon);
        // For example, a Time of 2 gives a 1.8 s loop and a 0.09 s pause after each copy is
        // placed.
        mf_Time = Time * 0.9f;
        StartCoroutine("coAterImage");
    }

    IEnumerator coAterImage()
    {
        bool Loop = true;
        float Frame = 0;
        while (Loop)
        {
            for (int i = 0; i < mg_AfterImages.Length; i++)
            {
                Image img = mg_AfterImages[i].GetComponent<Image>();

                if (!mg_AfterImages[i].activeSelf)
                {
                    img.sprite = m_Sp;
                    mg_AfterImages[i].transform.localPosition = mt_Target.localPosition;
                    mg_AfterImages[i].SetActive(true);
                    yield return new WaitForSeconds(mf_Time * 0.05f);
                }
                else
                {
                    if (img.color.a <= 0)
                    {
                        mg_AfterImages[i].SetActive(false);
                    }
                }                
            }
            yield return null;
            // Only frame deltas are added to Frame, not the pauses after spawns, so the real run
            // can be longer than mf_Time.
            Frame += Time.deltaTime;
            if (mf_Time <= Frame)
            {
                Loop = false;
            }
        }
    }

    public void AllHide()
    {
        // Stopping by name works only because the coroutine was started with this same string.
        StopCoroutine("coAterImage");
        for (int i = 0; i < mg_AfterImages.Length; i++)
        {
            mg_AfterImages[i].SetActive(false);
        }
    }
}
