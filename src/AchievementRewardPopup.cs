/*
 * Fills one reward popup from three sources: an achievement entry, a mail post or a server reward
 * list. Each SettingPopup overload plays a UI sound and creates the item tooltip from the shared
 * ItemInfo prefab on first use, then resets it. It then sets the title, hides the bonus object,
 * and shows one reward slot per entry while hiding the rest. HidePopup also clears the UIManager
 * notification-popup flag.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Locus.NetMessage;
using LitJson;



public class AchievementRewardPopup : UIPopup {

	public Text title;
	public AchievementRewardItem[] rewardItem;
    public GameObject bonusObj;

	/// <summary>
	/// Created by the first SettingPopup call on this instance and reused by every later call,
	/// whichever overload runs.
	/// </summary>
	SubInfoTooltip toolTip;
	
	public void HidePopup(){
		UIManager.s_Instance.HidePopup(POPUPNAME_E.AchievementRewardPopup);
		UIManager.s_Instance.m_bNotiPopup = false;
	}

	/// <summary>
	/// Mission-type achievements pick their reward set by iRewardStep, counted from 1; every other
	/// type uses the first set. For example, iRewardStep 2 reads rewardList[1].
	/// </summary>
	public void SettingPopup(AchievementElement mi){
		EpicTales.s_Instance.m_audioBoxMgr.PlayUISound(11,-1,false);
		if(toolTip == null){
			GameObject Temp = EpicTales.s_Instance.ItemInfo;
			GameObject go = Instantiate(Temp,Vector3.zero,Quaternion.identity) as GameObject;
			toolTip = go.GetComponent<SubInfoTooltip>();
			// The instance is reparented under the popup and its local scale is reset to one, so
			// it keeps unit size whatever the parent's scale is.
			toolTip.transform.SetParent(transform);
			toolTip.transform.localScale = Vector3.one;
		}
		toolTip.InitTooltip();

		title.text = Translation.GetStr(10095);
		bonusObj.SetActive(false);
		
		int rewardIdx = 0;
		if(mi.MissionType == AchievementType_E.Mission){
			rewardIdx = mi.iRewardStep - 1;
		}
		
		int itemCnt = mi.rewardList[rewardIdx].rewardDataList.Count;
		
		// Slots past the entry count are hidden so that items from an earlier call do not stay
		// visible. For example, 2 entries and 4 slots show slots 0–1 and hide 2–3.
		for(int i=0;i<rewardItem.Length;i++){
			if(i >= itemCnt){
				rewardItem[i].gameObject.SetActive(false);
			}else{
				rewardItem[i].gameObject.SetActive(true);
				rewardItem[i].SettingItem(mi.rewardList[rewardIdx].rewardDataList[i].RewardType, mi.rewardList[rewardIdx].rewardDataList[i].RewardValue);
			}
		}
		
		
		// With fewer than 3 entries and a positive LordExp, the first free slot shows LordExp with
		// type -4. For example, 2 entries and LordExp 50 fill slot 2.
		if(itemCnt < 3){
			if(mi.LordExp > 0){
				rewardItem[itemCnt].gameObject.SetActive(true);
				rewardItem[itemCnt].SettingItem(-4, mi.LordExp);
				itemCnt ++;
			}
		}

		// The coroutine runs on the EpicTales instance, not on this popup, so hiding the popup
		// does not stop it.
		if(EpicTales.IsTutorial(3)){
			EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CoTutoEnd());
		}
	}


	/// <summary>
	/// Each attachment's vnum and data0 are passed as the slot's type and value. No LordExp slot is
	/// added here.
	/// </summary>
	public void SettingPopup(PostSystem.Post post){
		EpicTales.s_Instance.m_audioBoxMgr.PlayUISound(11,-1,false);
		if(toolTip == null){
			GameObject Temp = EpicTales.s_Instance.ItemInfo;
			GameObject go = Instantiate(Temp,Vector3.zero,Quaternion.identity) as GameObject;
			toolTip = go.GetComponent<SubInfoTooltip>();
			toolTip.transform.SetParent(transform);
			toolTip.transform.localScale = Vector3.one;
		}
		toolTip.InitTooltip();
		title.text = Translation.GetStr(6063);
        bonusObj.SetActive(false);
		
		int itemCnt = post.postAttachList.Count;
		
		for(int i=0;i<rewardItem.Length;i++){
			if(i >= itemCnt){
				rewardItem[i].gameObject.SetActive(false);
			}else{
				rewardItem[i].gameObject.SetActive(true);
				rewardItem[i].SettingItem(post.postAttachList[i].vnum, post.postAttachList[i].data0);
			}
		}
	}
    /// <summary>
    /// bPost chooses both the sound and the title string. The slots are filled from each item's
    /// Vnum and Cnt.
    /// </summary>
    public void SettingPopup(List<SvrRewardItem> rewardItemList, bool bPost = false) {
		if(bPost) {
			EpicTales.s_Instance.m_audioBoxMgr.PlayUISound(11,-1,false);
		}else {
			EpicTales.s_Instance.m_audioBoxMgr.PlayUISound(29,-1,false);
		}
		
		if(toolTip == null){
			GameObject Temp = EpicTales.s_Instance.ItemInfo;
			GameObject go = Instantiate(Temp,Vector3.zero,Quaternion.identity) as GameObject;
			toolTip = go.GetComponent<SubInfoTooltip>();
			toolTip.transform.SetParent(transform);
			toolTip.transform.localScale = Vector3.one;
		}
		toolTip.InitTooltip();
        if (bPost) {
            title.text = Translation.GetStr(6063);
        } else {
            title.text = Translation.GetStr(4006);
        }
        bonusObj.SetActive(false);
        
		for(int i=0;i<rewardItem.Length;i++){
			if(i >= rewardItemList.Count){
				rewardItem[i].gameObject.SetActive(false);
			}else{
				rewardItem[i].gameObject.SetActive(true);
				rewardItem[i].SettingItem(rewardItemList[i].Vnum, rewardItemList[i].Cnt);
			}
		}
	}
}
