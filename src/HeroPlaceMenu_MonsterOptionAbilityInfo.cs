/*
 * Fills a reusable scroller with one cell record for each option ability whose value is nonzero,
 * then shows a translated power line. When every value is zero, it hides the power line's parent
 * instead and returns.
 */
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class MonsterOptionAbilityCellInfo
{
    public int mi_Index;
    public eAbilityType m_AbilityType;
    public float mf_Value;
}

public class HeroPlaceOptionAbilityInfo : MonoBehaviour
{
    public ReuseableScroller m_ReuseableScroller;
    public Text mt_Power;
    GameObject mg_AbilityCell;

    public void SetAbility(Dictionary<eAbilityType, float> Optiondic, int Power)
    {
        if (mg_AbilityCell == null)
        {
            // Loaded once and kept in the field for later calls.
            mg_AbilityCell = BundleResources.Load<GameObject>("Prefabs/UI/Cell/MonsterOptionAbilityCell");
        }

        m_ReuseableScroller.Clear();
        int Count = 0;
        
		List<eAbilityType> typelist = new List<eAbilityType>(Optiondic.Keys);
		for (int i=0; i<typelist.Count; i++)
		{
			if (Optiondic[typelist[i]] == 0)
				continue;

			MonsterOptionAbilityCellInfo info = new MonsterOptionAbilityCellInfo();
            // The index is the key's position in the full key list, so skipped zero entries leave
            // gaps: values {X:0, Y:5} give Y index 1.
            info.mi_Index = i;
            info.m_AbilityType = typelist[i];
			info.mf_Value = Optiondic[typelist[i]];

            m_ReuseableScroller.Add(info);
            ++Count;
        }
        
        if (Count != 0)
        {
            m_ReuseableScroller.FocusIndex(0);
        }
        else
        {
            // With no cells, the power line is hidden and its text is left unchanged.
            mt_Power.transform.parent.gameObject.SetActive(false);
            return;
        }
		mt_Power.transform.parent.gameObject.SetActive(true);
        mt_Power.text = string.Format(Translation.GetStr(403), Power);
    }
}
