/*
 * Spawns effect prefabs at configured anchor objects when PlayBookEffect or PlaySummonEffect is
 * given a slot index, and picks the summon effect variant from the kind of item in the open shop
 * menu's reward list. Book effects and variants 0 and 1 are destroyed after five seconds. Variants
 * 2 and 3 go into effList and live until this component is destroyed. For a hero reward, a
 * coroutine freezes every clip of anim, waits one second, then asks UIManager to show the hero
 * reveal with this GameObject and the name "PlayEffect", the method that puts every clip back to
 * speed 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnimationSummonEffect : MonoBehaviour
{
    public Animation anim;

    /// <summary>
    /// Paired by index with m_ArrayBookposition; only this array's length is checked, so the
    /// position array must be at least as long.
    /// </summary>
    public GameObject[] m_ArrayBookEffect;
    public GameObject[] m_ArrayBookposition;
    /// <summary>
    /// Indexed by effect variant: 0 for slots at or past summonCount, 1 for ordinary items or when
    /// no shop menu is active, 2 for heroes, 3 for avatars.
    /// </summary>
    public GameObject[] m_ArraySummonEffect;
    public GameObject[] m_ArraySummonposition;

    /// <summary>
    /// Slots below this count read a real reward from the shop menu; higher slots get variant 0.
    /// </summary>
    public int summonCount = 1;

    /// <summary>
    /// Holds the kept hero and avatar effect instances so OnDestroy can remove them with this
    /// component.
    /// </summary>
    List<GameObject> effList = new List<GameObject>();

    // Use this for initialization
    void Start()
    {
        

    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Destroys every kept effect before clearing the list, so none outlive the summon animation
    /// object.
    /// </summary>
    void OnDestroy()
    {
        for (int i = 0; i < effList.Count; i++)
        {
            DestroyObject(effList[i]);
        }
        effList.Clear();
    }

    void PlayBookEffect(int InIdx)
    {
        int idx = InIdx;
        if (m_ArrayBookEffect.Length <= idx )
            return;

        if (m_ArrayBookEffect[idx] == null)
            return;

        GameObject gameobj = Instantiate(m_ArrayBookEffect[idx], m_ArrayBookposition[idx].transform.position, m_ArrayBookposition[idx].transform.rotation) as GameObject;

        if (gameobj)
        {
            DestroyObject(gameobj, 5.0f);
        }
    }

    /// <summary>
    /// Silently returns when the slot has no anchor or the chosen variant has no prefab.
    /// </summary>
    void PlaySummonEffect(int InIdx)
    {
        int idx = InIdx;
        if (m_ArraySummonposition.Length <= idx)
            return;

        if (m_ArraySummonposition[idx] == null)
            return;
        int effectIdx = 0;
        ShopReward shopReward = new ShopReward();

        // With summonCount 1, slot 0 reads rewardList[0] and classifies it, while slot 1 keeps
        // effectIdx 0 and shopReward stays a fresh, empty ShopReward.
        if (idx < summonCount)
        {
            if (UIManager.s_Instance.m_ShopMenu != null && UIManager.s_Instance.m_ShopMenu.gameObject.activeSelf)
            {
                // rewardList is indexed by slot, so it must hold at least summonCount entries.
                shopReward = UIManager.s_Instance.m_ShopMenu.rewardList[idx];

                eItemKind itemKind = TYPE_COMMON.FindType(shopReward.Vnum);

                if (itemKind == eItemKind.Hero)
                {
                    effectIdx = 2;
                }
                else if (itemKind == eItemKind.Avatar)
                {
                    effectIdx = 3;
                }
                else
                {
                    effectIdx = 1;
                }
            }
            else
            {
                effectIdx = 1;
            }
        }

        if (m_ArraySummonEffect.Length <= effectIdx)
            return;

        if (m_ArraySummonEffect[effectIdx] == null)
            return;

        GameObject gameobj = Instantiate(m_ArraySummonEffect[effectIdx], m_ArraySummonposition[idx].transform.position, m_ArraySummonposition[idx].transform.rotation) as GameObject;

        if (gameobj)
        {
            // Only hero and avatar effects are kept; lesser ones are left to the five-second timed
            // destroy.
            if (effectIdx > 1)
            {
                effList.Add(gameobj);
            }
            else
            {
                DestroyObject(gameobj, 5.0f);
            }
        }

        // UI sound id 14 plays only for a slot past the first when summonCount is 1, the one case
        // that yields variant 0 with a single summon.
        if (effectIdx == 0 && summonCount == 1)
        {
            EpicTales.s_Instance.m_audioBoxMgr.PlayUISound( 14 , sound_priority.Low );
        }

        // Only the hero variant pauses the animation for the hero reveal; avatars get the kept
        // effect alone.
        if (effectIdx == 2)
        {
            StartCoroutine(SetHeroEffect(shopReward));
        }
    }

    IEnumerator SetHeroEffect(ShopReward shopReward)
    {
        // Waits one frame before freezing, so the pause starts after the call that spawned the
        // effect has returned.
        yield return null; 
        foreach (AnimationState state in anim)
        {
            anim[state.name].speed = 0.0f;
        }
        yield return new WaitForSeconds(1.0f);

        BaseObj bo = new BaseObj(shopReward.Vnum);
        // Element data is looked up under the reward's Vnum plus 2000, e.g. Vnum 105 reads key
        // 2105.
        bo.heroElement = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[shopReward.Vnum + 2000];
        bo.m_iSoulStone = shopReward.HeroPiece;
        bo.m_iTranscendenceStone = shopReward.TotalHeroPiece;

        // A reward whose hero is already owned opens the reveal as a shop summon; otherwise it
        // opens as a first summon.
        if (shopReward.bHaveHero)
        {
            UIManager.s_Instance.ShowShopSummonHeroEff(bo, CharacterGetType_E.ShopSummon, this.gameObject, "PlayEffect");
        }
        else
        {
            UIManager.s_Instance.ShowShopSummonHeroEff(bo, CharacterGetType_E.FirstSummon, this.gameObject, "PlayEffect");
        }
    }

    /// <summary>
    /// Undoes the freeze from SetHeroEffect by setting every clip back to normal speed.
    /// </summary>
    public void PlayEffect()
    {
        foreach (AnimationState state in anim)
        {
            anim[state.name].speed = 1.0f;
        }
    }
}
