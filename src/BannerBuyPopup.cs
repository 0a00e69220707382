/*
 * Shows a purchase-result popup with a cinematic backdrop and a talking NPC. SetBuyResult writes
 * the message and activates the object, which makes OnEnable turn on both cinema backgrounds.
 * SetCinemaInFinish builds the NPC once, shows it with the text and arms bClick, which Click then
 * spends to send the NPC away. SetNpcFinish hides the NPC and disables the backgrounds.
 * SetCinemaOutFinish hides the popup and tells the banner manager to move past its current banner.
 */
using UnityEngine;
using UnityEngine.UI;

public class BannerBuyPopup : MonoBehaviour
{
    public Text buyText;
    public GameObject npcTrans;
    public GameObject textObj;

    public CinemaAnimation cinemaBg1;
    public CinemaAnimation cinemaBg2;

    private GameObject npcObj;
    /// <summary>
    /// Becomes true only once the NPC and text are on screen, so Click does nothing before
    /// SetCinemaInFinish and acts at most once per showing.
    /// </summary>
    private bool bClick = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
    void OnEnable()
    {
        cinemaBg1.gameObject.SetActive(true);
        cinemaBg2.gameObject.SetActive(true);
    }

    public void SetBuyResult(ProtoADSList data)
    {
        // Special packs choose both the format string and the inserted name from ADSUrl, and an
        // ADSUrl outside the six listed leaves buyText unchanged. Other packs insert the ad's own
        // Desc.
        if (data.paramList.special)
        {
            if (data.ADSUrl == "StartPack")
            {
                buyText.text = string.Format(Translation.GetStr(10303), Translation.GetStr(10283));
            }
            else if (data.ADSUrl == "LevelPack")
            {
                buyText.text = string.Format(Translation.GetStr(10303), Translation.GetStr(10284));
            }
            else if (data.ADSUrl == "GrowthPack")
            {
                buyText.text = string.Format(Translation.GetStr(10303), Translation.GetStr(10285));
            }
            else if (data.ADSUrl == "SeedPack")
            {
                buyText.text = string.Format(Translation.GetStr(10301), Translation.GetStr(10268));
            }
            else if (data.ADSUrl == "Growth1thPack")
            {
                buyText.text = string.Format(Translation.GetStr(10302), Translation.GetStr(10291));
            }
            else if (data.ADSUrl == "Growth2thPack")
            {
                buyText.text = string.Format(Translation.GetStr(10302), Translation.GetStr(10292));
            }
        }
        else
        {
            buyText.text = string.Format(Translation.GetStr(10303), data.Desc);
        }

        // The text stays hidden until SetCinemaInFinish, and activating the object here fires
        // OnEnable.
        textObj.SetActive(false);
        gameObject.SetActive(true);
    }

    public void Click()
    {
        if (bClick == false)
        {
            return;
        }

        bClick = false;
        MoveAnimation firstTitleActive = npcObj.GetComponent<MoveAnimation>();
        firstTitleActive.SetDialogueData(eFromType.eLeft, false);
        textObj.SetActive(false);
    }

    public void SetCinemaInFinish()
    {
        // The NPC is built on first use and kept for later showings; the key formats 7 with two
        // digits, giving NPC07.
        if (npcObj == null)
        {
            string npcKey = string.Format("NPC{0:00}", 7);
            GameObject Npc_Prefab = BundleResources.Load("Prefabs/NPC/" + npcKey) as GameObject;
            if (Npc_Prefab != null)
            {
                // Spawned at height 10000, then reparented under npcTrans and placed locally at x
                // -10, doubled in scale and turned 180 degrees about Y.
                GameObject npcAvater = (GameObject)Object.Instantiate(Npc_Prefab.gameObject, new Vector3(0, 10000, 0), Quaternion.identity);
                npcAvater.name = Npc_Prefab.name;
                MoveAnimation firstTitleActive = npcAvater.gameObject.AddComponent<MoveAnimation>();
                firstTitleActive.SetDialogueData(eFromType.eLeft, true);

                npcAvater.transform.SetParent(npcTrans.transform);
                npcAvater.transform.localPosition = new Vector3(-10, 0, 0);
                npcAvater.transform.localScale = new Vector3(2, 2, 2);
                npcAvater.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);

                // Runs after parenting; each renderer under this popup's object is moved to the UI
                // layer, and null entries are skipped.
                var renderers = this.gameObject.GetComponentsInChildren<Renderer>();

                int UI_LAYER = LayerMask.NameToLayer("UI");

                for (var i = 0; i < renderers.Length; ++i)
                {
                    if (null == renderers[i])
                    {
                        continue;
                    }

                    renderers[i].gameObject.layer = UI_LAYER;
                }
                npcObj = npcAvater;
            }
        }

        npcObj.SetActive(true);
        textObj.SetActive(true);
        bClick = true;
    }

    public void SetCinemaOutFinish()
    {
        // OnHide drops the manager's current banner, so its next Update shows the following banner
        // or closes the manager.
        gameObject.SetActive(false);
        if (EpicTales.s_Instance.m_BannerPopupMgr != null)
            EpicTales.s_Instance.m_BannerPopupMgr.OnHide();
    }

    public void SetNpcFinish()
    {
        // The NPC is only hidden, so the next SetCinemaInFinish reuses it.
        npcObj.SetActive(false);
        cinemaBg1.SetDisable();
        cinemaBg2.SetDisable();
    }
}
