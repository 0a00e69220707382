/*
 * Runs the soul tower screen: a scrolling hero list fed by SoulTowerCellInfo entries, a large
 * portrait of the selected hero, and grade-raising actions. SettingMenu prepares it in order: sort
 * the shared BaseObj list by grade, load materials, fill the scroller, apply the All filter, then
 * play the portrait animation. SelectHero swaps the portrait and background, sets the portrait
 * effect by ownership, and marks one list entry as selected. Reincarnation and revival call the
 * server when connected or raise the grade locally otherwise, then resort and rebuild the list
 * with focus kept on the selected hero.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Locus.NetMessage;

public class SoulTowerMenu : UIMenu
{	
	public Image mi_HeroPic;
	public Image mi_HeroBG;

	public ScrollRectArrow m_ScrollRectArrow;

	public Transform mt_CreateSoulTowerCellGrid;

	public SoulTowerHeroInfo m_SoulTowerHeroInfo;
	public SoulTowerHeroInfoMsg m_SoulTowerHeroInfoMsg;

	public GameObject mg_ReincarnationBtn;
	public GameObject mg_Revival;
	public UIProgressBar m_UISoulStoneProgressBar;

	public Text mt_SelectFilter;
	public Image mi_SelectFilter;

	public Text mt_SoulStoneCount;

	public SoulTowerSortBtn[] m_SoulTowerSortBtn;
	
	/// <summary>
	/// Loaded materials; each Image gets its own copy, so per-image changes such as _EffectAmount
	/// are made on the copy.
	/// </summary>
	private Material m_HeroPicMt;
	private Material m_SoulTowerBG;

	private IntHeroElementDic	m_IntHeroElementDic;
	private GridLayoutGroup	m_GridLayoutGroup;

	private HeroElement m_SelectHeroElement;
	
	/// <summary>
	/// Position of the selected hero in the current list, used to set mb_isSelect on the entries.
	/// </summary>
	private int mi_SelectListIndex;

	private eHeroClass m_HeroSort;

	private ReuseableScroller m_reuseableScroller;
	
	private void InitSetting()
	{
		// Each asset is loaded and copied only once; later calls skip work already done.
		if(this.m_HeroPicMt == null)
		{
			this.m_HeroPicMt = Resources.Load<Material>("Materials/HeroPicGray");
			this.mi_HeroPic.material = new Material(m_HeroPicMt);
		}
		
		if(this.m_SoulTowerBG == null)
		{
			this.m_SoulTowerBG = Resources.Load<Material>("Materials/SoulTowerBG");
			this.mi_HeroBG.material = new Material(this.m_SoulTowerBG);
		}

		if(this.m_GridLayoutGroup == null)
		{
			this.m_GridLayoutGroup = this.mt_CreateSoulTowerCellGrid.GetComponent<GridLayoutGroup>();
		}
	}
	
	public void MenuHide()
	{
		// Portrait alpha is set to zero before the menu is hidden.
		this.mi_HeroPic.color = new Color(1f, 1f, 1f, 0);
		
		UIManager.s_Instance.HideMenu(MENUNAME_E.SoulTowerMenu);
	}
	
	public void SettingMenu()
	{

		this.m_IntHeroElementDic = EpicTales.s_Instance.m_protoDataMgr.heroElementDic;

		this.SortBaseObjGrade();

		this.InitSetting();
		
		this.CreateSoulTowerCell();
		
		this.FilterBtn(eHeroClass.All);

		this.mi_HeroPic.GetComponent<AlphaAnimation>().Play(UIAnimationState_E.OneShot);
	}

	private void setHeroPicGrapic(bool isHave)
	{
		if(isHave)
		{
			// _EffectAmount is 0 for owned heroes and 1 for heroes not owned.
			this.mi_HeroPic.material.SetFloat("_EffectAmount", 0);
		}
		else
		{
			this.mi_HeroPic.material.SetFloat("_EffectAmount", 1f);
		}
	}

	private void SortBaseObjGrade()
	{
		EpicTales.s_Instance.setGradeSortBaseObjList();
	}
	
	private void CreateSoulTowerCell()
	{
		if(m_reuseableScroller == null)
		{
			m_reuseableScroller = this.mt_CreateSoulTowerCellGrid.parent.GetComponent<ReuseableScroller>();	
		}

		// An empty scroller gets one entry per BaseObj; otherwise Reset renumbers the existing
		// entries and appends any that are missing.
		if(m_reuseableScroller.Count == 0)
		{
			for(int i = 0; i < EpicTales.s_Instance.mlst_BaseObj.Count; i++)
			{
				SoulTowerCellInfo newInfo = new SoulTowerCellInfo();

				newInfo.mi_Index = i;

				m_reuseableScroller.Add((ReuseableCellInfo)newInfo);
			}
		}
		else
		{
			this.Reset();
		}
		this.m_ScrollRectArrow.SetCellAllCount(EpicTales.s_Instance.mlst_BaseObj.Count);
	}

	private void Reset()
	{
		for (int i = 0; i < EpicTales.s_Instance.mlst_BaseObj.Count; i++)
		{
			// Entries past the scroller's count are appended, while existing ones only get their
			// index rewritten. Entries beyond the BaseObj count are left in place.
			if(m_reuseableScroller.Count <= i)
			{
				SoulTowerCellInfo newInfo = new SoulTowerCellInfo();
				
				newInfo.mi_Index = i;
				
				m_reuseableScroller.Add((ReuseableCellInfo)newInfo);
			}
			else
			{
				SoulTowerCellInfo newInfo = (SoulTowerCellInfo)m_reuseableScroller[i];
				newInfo.mi_Index = i;
			}
		}
	}
	
	public void SelectHero(int listIndex, bool ishave, HeroElement he)
	{
		// Choosing the already selected hero only restores full portrait color and skips
		// reloading.
		if(this.m_SelectHeroElement != null && this.m_SelectHeroElement.heroID == he.heroID)
		{
			this.mi_HeroPic.color = Color.white;
			return;
		}

		this.mi_SelectListIndex = listIndex;
		this.m_SelectHeroElement = he;

		// The old sprite is detached before its texture is unloaded, releasing the previous image
		// before the next one is loaded.
		if(mi_HeroBG.sprite != null)
		{
			Sprite temp = this.mi_HeroBG.sprite;

			this.mi_HeroBG.sprite = null;

			Resources.UnloadAsset(temp.texture);
		}
		this.mi_HeroBG.sprite = EpicTales.s_Instance.getHeroRaceBG(this.m_SelectHeroElement.heroRace);


		if(mi_HeroPic.sprite != null)
		{
			Sprite temp = this.mi_HeroPic.sprite;
			
			this.mi_HeroPic.sprite = null;
			
			Resources.UnloadAsset(temp.texture);
		}
		
		this.mi_HeroPic.sprite = EpicTales.s_Instance.getHeroPic(this.m_SelectHeroElement.heroIcon);

		this.mi_HeroPic.GetComponent<AlphaAnimation>().Play(UIAnimationState_E.OneShot);

		this.setHeroPicGrapic(ishave);

		this.setSoulBtn(ishave);

		// Every entry loses its first-select flag so that no cell reselects itself on refresh, and
		// only the entry at the chosen index stays marked.
		for (int i = 0; i < m_reuseableScroller.Count; i++)
		{
			((SoulTowerCellInfo)m_reuseableScroller[i]).mb_FirstSelect = false;
			if(i == this.mi_SelectListIndex)
			{
				((SoulTowerCellInfo)m_reuseableScroller[i]).mb_isSelect = true;
			}
			else
			{
				((SoulTowerCellInfo)m_reuseableScroller[i]).mb_isSelect = false;
			}
		}

		this.m_SoulTowerHeroInfo.Setting(this.m_SelectHeroElement);
		this.m_SoulTowerHeroInfoMsg.Setting(this.m_SelectHeroElement);

		m_reuseableScroller.RefreshAll();
	}

	private void setSoulBtn(bool ishave)
	{
		if(ishave)
		{
			this.mg_ReincarnationBtn.SetActive(true);
			this.mg_Revival.SetActive(false);
		}
		else
		{
			this.mg_ReincarnationBtn.SetActive(false);
			this.mg_Revival.SetActive(true);
			
			this.UpdateProgressBar();
		}
	}

	private void UpdateProgressBar()
	{
		// Fixed counts give a full bar: 15/15 sets Value to 1 and the text to "15/15".
		int max_stone = 15;
		int cur_stone = 15;
		
		this.m_UISoulStoneProgressBar.Value = (float)cur_stone/(float)max_stone;
		this.mt_SoulStoneCount.text = string.Format("{0}/{1}", cur_stone, max_stone);
	}

	public void FilterBtn(eHeroClass hs, bool isRevival = false)
	{
		this.m_HeroSort = hs;

		int listIndex = 0;
		int ReselectListIndex = 0;

		this.mi_SelectFilter.sprite = EpicTales.s_Instance.getHeroClassFilterIcon(this.m_HeroSort);
		
		// The list is rebuilt from scratch on each filter change, so earlier entry flags are
		// discarded.
		m_reuseableScroller.Clear();

		if(this.m_HeroSort == eHeroClass.All)
		{
			// The All filter uses a fixed label instead of a class name.
			this.mt_SelectFilter.text = "전체";
		} 
		else
		{
			this.mt_SelectFilter.text = EpicTales.s_Instance.getClass(this.m_HeroSort);
		}

		for(int i = 0; i < EpicTales.s_Instance.mlst_BaseObj.Count; i++)
		{
			if(this.m_HeroSort == eHeroClass.All)
			{
				SoulTowerCellInfo newInfo = new SoulTowerCellInfo();

				newInfo.mi_Index = listIndex;

				newInfo.mb_FirstSelect = false;

				// The first added entry is marked to select itself, unless this is a rebuild after
				// reincarnation or revival, which keeps the current selection.
				if(listIndex == 0 && !isRevival)
				{
					newInfo.mb_FirstSelect = true;

					if(m_SelectHeroElement != null && m_SelectHeroElement.heroID == EpicTales.s_Instance.mlst_BaseObj[i].m_iVnum)
					{
						newInfo.mb_isSelect = true;
					}
				}

				// Records where the selected hero lands in the new list; it stays 0 if that hero
				// is filtered out.
				if(m_SelectHeroElement != null && m_SelectHeroElement.heroID == EpicTales.s_Instance.mlst_BaseObj[i].m_iVnum)
				{
					ReselectListIndex = listIndex;
				}

				this.m_reuseableScroller.Add((ReuseableCellInfo)newInfo);
				
				listIndex++;
			}

			else
			{

				// Only heroes whose class matches the filter are added, and listIndex counts only
				// those. If matches sit at positions 2, 5 and 7 of the BaseObj list, they become
				// entries 0, 1 and 2. Every Vnum must be a key in heroElementDic.
				if(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[EpicTales.s_Instance.mlst_BaseObj[i].m_iVnum].heroClass == this.m_HeroSort)
				{
					SoulTowerCellInfo newInfo = new SoulTowerCellInfo();
					
					newInfo.mi_Index = listIndex;

					newInfo.mb_FirstSelect = false;

					if(listIndex == 0 && !isRevival)
					{
						newInfo.mb_FirstSelect = true;
						
						if(m_SelectHeroElement != null && m_SelectHeroElement.heroID == EpicTales.s_Instance.mlst_BaseObj[i].m_iVnum)
						{
							newInfo.mb_isSelect = true;
						}
					}
					
					if(m_SelectHeroElement != null && m_SelectHeroElement.heroID == EpicTales.s_Instance.mlst_BaseObj[i].m_iVnum)
					{
						ReselectListIndex = listIndex;
					}

					this.m_reuseableScroller.Add((ReuseableCellInfo)newInfo);
					
					listIndex++;
				}
			}
		}

		this.m_reuseableScroller.RefreshAll();

		// A fresh filter scrolls to the top; a rebuild after a grade change scrolls to the
		// selected hero.
		if(!isRevival)
		{
			this.m_reuseableScroller.FocusIndex(0);
		} else
		{
			this.m_reuseableScroller.FocusIndex(ReselectListIndex);
		}
		this.m_ScrollRectArrow.SetCellAllCount(listIndex);

		this.CheckSortBtn();
	}

	private void CheckSortBtn()
	{
		bool isSelect = false;
		
		// Button i is lit when i equals the filter's enum value, so the array order must match the
		// eHeroClass values. Button 0 is lit only when no other button matched, as with All.
		for (int i = 1; i < this.m_SoulTowerSortBtn.Length; i++)
		{
			if(i == (int)this.m_HeroSort)
			{
				isSelect = true;
				m_SoulTowerSortBtn[i].setSelect(true);
			}
			else
			{
				m_SoulTowerSortBtn[i].setSelect(false);
			}
		}
		
		if(!isSelect)
		{
			this.m_SoulTowerSortBtn[0].setSelect(true);
		}
		else
		{
			this.m_SoulTowerSortBtn[0].setSelect(false);
		}
	}

	public void ClickReincarnation()
	{
		// At grade 6 or above, a notice popup is shown and nothing else happens.
		if(EpicTales.s_Instance.baseObjDic[this.m_SelectHeroElement.heroID].m_iGrade >= 6)
		{
			//최고단계입니다.
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(29));
			return;
		} 
		if(NetworkMgr.IsConnected())
		{
			StartCoroutine(CoHeroReincarnation());
		}
		else
		{
			// Without a connection, the grade is raised locally by one. The same refresh as a
			// server success then runs: resort, renumber, rebuild keeping focus, and refresh the
			// cells.
			EpicTales.s_Instance.baseObjDic[this.m_SelectHeroElement.heroID].m_iGrade += 1;
			
			this.SortBaseObjGrade();
			
			Reset();
			
			this.FilterBtn(this.m_HeroSort, true);
			
			this.RefreshCells();	
		}
	}
	
	public void ClickRevival()
	{
		// Revival stops silently at grade 6 or above.
		if(EpicTales.s_Instance.baseObjDic[this.m_SelectHeroElement.heroID].m_iGrade >= 6)
		{

			return;
		}
		if(NetworkMgr.IsConnected())
		{
			StartCoroutine(CoHeroRevival());
		}
		else
		{
			// Offline revival raises grade and upgrade by one each, then shows the portrait and
			// buttons in the owned state.
			EpicTales.s_Instance.baseObjDic[this.m_SelectHeroElement.heroID].m_iGrade += 1;
			EpicTales.s_Instance.baseObjDic[this.m_SelectHeroElement.heroID].m_iUpgrade += 1;
			
			this.SortBaseObjGrade();
			
			Reset();
			
			this.setHeroPicGrapic(true);
			
			this.setSoulBtn(true);
			
			this.FilterBtn(this.m_HeroSort, true);
			
			this.RefreshCells();
		}
	}

	public IEnumerator CoHeroRevival()
	{
		Response<HeroInfo> response = NetworkMgr.GameServer.SendOPREncrypted<HeroInfo>("sendHeroRevivalOPR", m_SelectHeroElement.heroID);
		
		// The coroutine waits for the reply behind a loading bar before changing any state.
		yield return response.WaitUntilDoneWithLoadingBar();
		
		if (response.IsSucceeded)
		{	
			DBG.Log("Revival Hero ID : " + response.Result.HeroId);

			// Grade and upgrade are taken from the server reply rather than incremented, then the
			// view refreshes as in the offline path.
			EpicTales.s_Instance.baseObjDic[this.m_SelectHeroElement.heroID].m_iGrade = response.Result.HeroGrade;
			EpicTales.s_Instance.baseObjDic[this.m_SelectHeroElement.heroID].m_iUpgrade = response.Result.HeroUpGrade;
			
			this.SortBaseObjGrade();
			
			Reset();

			this.setHeroPicGrapic(true);
			
			this.setSoulBtn(true);
			
			this.FilterBtn(this.m_HeroSort, true);
			
			this.RefreshCells();
		}
		else
		{
			NetworkMgr.Instance.ProcessError(response);
			DBG.Log(response.ReturnCode);
		}
	}

	public IEnumerator CoHeroReincarnation()
	{
		Response<HeroInfo> response = NetworkMgr.GameServer.SendOPREncrypted<HeroInfo>("sendHeroReincarnationOPR", m_SelectHeroElement.heroID);
		
		yield return response.WaitUntilDoneWithLoadingBar();

		if(response.IsSucceeded)
		{	
			DBG.Log("Reincarnation Hero ID : " + response.Result.HeroId);

			// Only the grade is updated from the reply here; the upgrade value is left as it was.
			EpicTales.s_Instance.baseObjDic[this.m_SelectHeroElement.heroID].m_iGrade = response.Result.HeroGrade;
			
			this.SortBaseObjGrade();
			
			Reset();

			this.FilterBtn(this.m_HeroSort, true);
			
			this.RefreshCells();
		}
		else
		{
			NetworkMgr.Instance.ProcessError(response);
			DBG.Log(response.ReturnCode);
		}
	}

	private void RefreshCells()
	{
		m_reuseableScroller.RefreshAll();
	}
}
