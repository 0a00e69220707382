/*
 * Drives the adventure map screen. The sorted act keys form consecutive tiers of
 * adventureMaxActNum acts each: normal first, then elite, then hero steps. currentActNum is a
 * position in that list, so its tier is currentActNum / adventureMaxActNum and its place in the
 * tier is currentActNum % adventureMaxActNum. SettingMenu picks currentActNum by currentKind, then
 * refreshes the cells, title, tier buttons, page buttons, soul stone and map image. The page and
 * tier buttons change currentActNum and rerun the matching refreshes, and the hero crown totals
 * cached in fields are reused by the notices and the reward button.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// 모험모드 UI
public class AdventureMenu :  UIMenu
{
	/// <summary>
	/// Number of acts per tier, set by SetAdventureDic.
	/// </summary>
	[HideInInspector]
	public int adventureMaxActNum;
	[HideInInspector]
	public IntAdventureElementDic adventureDic;
	/// <summary>
	/// Keys of adventureDic in ascending order. List positions, not key values, are what
	/// currentActNum and all tier arithmetic work on.
	/// </summary>
	[HideInInspector]
	public List<int> adventureKeyList;

	public AdventureStageCellSpawnManager stageCellManager;

	public GameObject soulStoneObj;
	public Image soulStoneIcon;
	public Text soulStoneQText1;
	public Text soulStoneQText2;

	public GameObject heroCrownObj;
	public Text heroCrownNumText;
	public GameObject heroCrownNoti;

	public GameObject actHeroCrownObj;
	public Text actHeroTitleName;
	public Text actHeroCrownNumText;
	public GameObject actHeroCrownNoti;

	public Image eliteBtnSelectImage;
	public Image heroBtnSelectImage;
	public Image normalBtnSelectImage;

	public Image eliteBtnImage;
	public Image heroBtnImage;

	public Image eliteBtnLockImage;
	public Image heroBtnLockImage;

	public LocalizedText eliteBtnText;
	public LocalizedText heroBtnText;

	public Sprite eliteBtnEnableSprite;
	public Sprite eliteBtnDisableSprite;
	public Sprite heroBtnEnableSprite;
	public Sprite heroBtnDisableSprite;

	public AdventureHeroBtnDropBox heroBtnDropBox;

	public LocalizedText mapPanelTitle;
	public Image actPanelBG;

	public Sprite normalPanelSprite;
	public Sprite elitePanelSprite;
	public Sprite heroPanelSprite;

	public ButtonSound prevPageBtn;
	public ButtonSound nextPageBtn;

	public GameObject eliteBtnNoti;

	public Image mapImage;

	/// <summary>
	/// Position in adventureKeyList of the act on screen. With 15 acts per tier, position 17 is the
	/// third elite act.
	/// </summary>
	[HideInInspector]
	public int currentActNum;

	[HideInInspector]
	public AdventureShowKind_E currentKind;

	/// <summary>
	/// Zero-based hero step. Step s covers positions adventureMaxActNum*(s+2) through
	/// adventureMaxActNum*(s+3)-1.
	/// </summary>
	[HideInInspector]
	public int selectHeroStep;

	[HideInInspector]
	public int heroCrownNum;

	[HideInInspector]
	public int actHeroCrownNum;

	/// <summary>
	/// Map backgrounds are cached by place within a tier, so one sprite serves an act's normal,
	/// elite and hero versions.
	/// </summary>
	Dictionary<int, Sprite> adventureBGDic = new Dictionary<int, Sprite> ();

	void Awake ()
	{
		SetAdventureDic ();

		// The sprites set in the scene are kept as the enabled look, so SetEliteBtn and SetHeroBtn
		// can switch back after showing the disabled sprite.
		eliteBtnEnableSprite = eliteBtnImage.sprite;
		heroBtnEnableSprite = heroBtnImage.sprite;
	}

	void OnDisable ()
	{
		// Hiding this menu refreshes the world map menu when one is present.
		if (UIManager.s_Instance.m_WorldMapMenu != null)
			UIManager.s_Instance.m_WorldMapMenu.SettingMenu (true);
	}

	public void HideMenu ()
	{
		UIManager.s_Instance.HideMenu (MENUNAME_E.AdventureMenu);
	}

	/// <summary>
	/// Sets currentActNum from currentKind, then recomputes selectHeroStep from it before the other
	/// refreshes. CheckCurrentBtn must run before SetHeroBtn, because SettingHeroObjs checks which
	/// tier highlight is active.
	/// </summary>
	public void SettingMenu ()
	{
		heroBtnDropBox.gameObject.SetActive (false);

		switch (currentKind)
		{
			case AdventureShowKind_E.Adventure:
			// 일반모드에서 클릭 시 
			stageCellManager.SettingCell (currentActNum);
			break;

			case AdventureShowKind_E.CurrentAdventureNormal:
			// 일반모드 가장 높은 맵 보여줌
			bool normalMapOff = false;
			// Scans the first 14 normal acts for the first stage that is not Clear. If that stage
			// is its act's first (j is 0) and the act is not the first one, the previous act is
			// shown instead; for example, an untouched act 3 leads to act 2. If every stage is
			// Clear, position 13 is shown.
			for (int i = 0; i < 14; i++)
			{
				List<StageElement> stageElementDic = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[adventureKeyList[i]].stageElement;
				for (int j = 0; j < stageElementDic.Count; j++)
				{
					if (EpicTales.s_Instance.GetAdventureClear (adventureKeyList[i], stageElementDic[j].StageNum) != eAdventureClear.Clear)
					{
						normalMapOff = true;
						if (j == 0 && i != 0)
						{
							currentActNum = i-1;
						}
						else
						{
							currentActNum = i;
						}
						stageCellManager.SettingCell (currentActNum);
						break;
					}
				}
				if (normalMapOff)
					break;
			}
			if (!normalMapOff)
			{
				currentActNum = 13;
				stageCellManager.SettingCell (currentActNum);
			}
			break;

			case AdventureShowKind_E.CurrentAdventureElite:
			// 엘리트모드 가장 높은 맵 보여줌
			bool eliteMapOff = false;
			// Same scan over 14 elite acts, starting at adventureMaxActNum. When all of them are
			// Clear, the fallback is adventureMaxActNum + 13.
			for (int i = adventureMaxActNum; i < adventureMaxActNum + 15 - 1; i++)
			{
				List<StageElement> stageElementDic = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[adventureKeyList[i]].stageElement;
				for (int j = 0; j < stageElementDic.Count; j++)
				{
					if (EpicTales.s_Instance.GetAdventureClear (adventureKeyList[i], stageElementDic[j].StageNum) != eAdventureClear.Clear)
					{
						eliteMapOff = true;
						if (i != adventureMaxActNum && j == 0)
						{
							currentActNum = i-1;
						}
						else
						{
							currentActNum = i;
						}
						stageCellManager.SettingCell (currentActNum);
						break;
					}
				}
				if (eliteMapOff)
					break;
			}
			if (!eliteMapOff)
			{
				currentActNum = adventureMaxActNum + 15 - 2;
				stageCellManager.SettingCell (currentActNum);
			}
			else
				break;
			break;

			case AdventureShowKind_E.CurrentAdventureHero:
			// 영웅모드 가장 높은 맵 보여줌
			bool heroMapOff = false;
			// Same scan over 14 acts of the selected hero step, starting at
			// adventureMaxActNum*(selectHeroStep+2), with the same +13 fallback.
			for (int i = adventureMaxActNum*(selectHeroStep+2); i < adventureMaxActNum*(selectHeroStep+2) + 15 - 1; i++)
			{
				List<StageElement> stageElementDic = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[adventureKeyList[i]].stageElement;
				for (int j = 0; j < stageElementDic.Count; j++)
				{
					if (EpicTales.s_Instance.GetAdventureClear (adventureKeyList[i], stageElementDic[j].StageNum) != eAdventureClear.Clear)
					{
						heroMapOff = true;
						if (i != adventureMaxActNum*(selectHeroStep+2) && j == 0)
						{
							currentActNum = i-1;
						}
						else
						{
							currentActNum = i;
						}
						stageCellManager.SettingCell (currentActNum);
						break;
					}
				}
				if (heroMapOff)
					break;
			}
			if (!heroMapOff)
			{
				currentActNum = adventureMaxActNum*(selectHeroStep+2) + 15 - 2;
				stageCellManager.SettingCell (currentActNum);
			}
			else
				break;
			break;

			case AdventureShowKind_E.Ready:
			// 스테이지 불러오는 곳에서 바로 가는 경우
			for (int i =0; i < adventureKeyList.Count; i++)
			{
				// Finds the list position of stageInfo.iMapIdx. If no key matches, currentActNum
				// keeps its previous value.
				if (adventureKeyList[i] == EpicTales.s_Instance.stageInfo.iMapIdx)
				{
					currentActNum = i;
					break;
				}
			}
			stageCellManager.SettingCell (currentActNum);
			List<StageElement> stageList = adventureDic[adventureKeyList[currentActNum]].stageElement;
			for (int j = 0; j < stageList.Count; j++)
			{
				if (stageList[j].StageNum == EpicTales.s_Instance.stageInfo.iStageIdx)
				{
					// BattleType 1 stages are in the elite cell list, and types 0 and 2 are in the
					// normal list. The click goes through the cell's own status checks.
					switch (stageList[j].BattleType)
					{
						case 0:
						stageCellManager.stageCellList[j].ClickStageCellBtn ();
						break;

						case 1:
						stageCellManager.eliteStageCellList[j].ClickStageCellBtn ();
						break;

						case 2:
						stageCellManager.stageCellList[j].ClickStageCellBtn ();
						break;
					}
					break;
				}
			}

			break;

			case AdventureShowKind_E.NextReady:
			// 맵이동을 누른 경우
			int nextMapNum = EpicTales.s_Instance.stageInfo.iMapIdx;
			int nextStageNum = EpicTales.s_Instance.stageInfo.iStageIdx;

			// Advances from the stage in stageInfo to the next one. That is the next StageNum in
			// the same act, or, after an act's last stage, the first stage of the next key in the
			// list, with that key as the new map.
			for (int i =0; i < adventureDic.Count; i++)
			{
				int actKey = adventureKeyList[i];
				List<StageElement> stageElementList = adventureDic[actKey].stageElement;

				bool checkNextStage = false;
				for (int j = 0; j < stageElementList.Count; j++)
				{
					if (stageElementList[j].StageNum == nextStageNum)
					{
						if (j == stageElementList.Count-1)
						{
							nextStageNum = adventureDic[adventureKeyList[i+1]].stageElement[0].StageNum;
							nextMapNum = adventureKeyList[i+1];
						}
						else
						{
							nextStageNum = stageElementList[j+1].StageNum;
						}
						checkNextStage = true;
						break;
					}
				}
				if (checkNextStage)
					break;
			}

			// Turns the resulting act key back into a list position, as the Ready case does.
			for (int i =0; i < adventureKeyList.Count; i++)
			{
				if (adventureKeyList[i] == nextMapNum)
				{
					currentActNum = i;
					break;
				}
			}

			stageCellManager.SettingCell (currentActNum);
			List<StageElement> stageList2 = adventureDic[adventureKeyList[currentActNum]].stageElement;
			for (int j = 0; j < stageList2.Count; j++)
			{
				if (stageList2[j].StageNum == nextStageNum)
				{
					switch (stageList2[j].BattleType)
					{
						case 0:
						stageCellManager.stageCellList[j].ClickStageCellBtn ();
						break;

						case 1:
						stageCellManager.eliteStageCellList[j].ClickStageCellBtn ();
						break;

						case 2:
						stageCellManager.stageCellList[j].ClickStageCellBtn ();
						break;
					}
					break;
				}
			}
			break;
		}
		// The hero step is derived from the position. With 15 acts per tier, position 47 gives
		// 47/15 - 2 = 1, and positions below 30 give 0.
		selectHeroStep = currentActNum >= 30 ? currentActNum/adventureMaxActNum - 2 : 0;

		SetActPanelTitle ();
		CheckCurrentBtn ();
		CheckActNumActivePageBtn ();
		SetEliteBtn ();
		SetHeroBtn ();
		SetSoulStoneIcon ();

		// Every m_heroVnum entry strictly between 1000 and 2000 is reset to 0.
		for (int j=0; j < EpicTales.s_Instance.m_heroVnum.Length; j++)
		{
			if (EpicTales.s_Instance.m_heroVnum[j] > 1000 && EpicTales.s_Instance.m_heroVnum[j] < 2000)
				EpicTales.s_Instance.m_heroVnum [j] = 0;
		}

		SetMapImage ();
	}

	void SetAdventureDic ()
	{
		adventureDic = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic;
		adventureKeyList = new List<int> (adventureDic.Keys);
		adventureKeyList.Sort ();

		// Integer division: 75 keys give 15 acts per tier, and so do 77.
		adventureMaxActNum = adventureKeyList.Count / 5;
	}

	public void ClickPrevPageBtn ()
	{
		// Stops at the tier's first act, so paging back never leaves the tier.
		if (currentActNum%adventureMaxActNum <= 0)
			return;
		currentActNum--;

		SetActPanelTitle ();
		stageCellManager.SettingCell (currentActNum);
		SetEliteBtn ();
		SetHeroBtn ();
		CheckActNumActivePageBtn ();
		SetMapImage ();
		SetSoulStoneIcon ();
	}

	public void ClickNextPageBtn ()
	{
		// Places 13 and up in any tier get notice 118 instead of paging, whatever
		// adventureMaxActNum is. The next check stops at the tier's last act.
		if (currentActNum%adventureMaxActNum+1 >= 14)
		{
			UIManager.s_Instance.ShowPopup (POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting (Translation.GetStr(118));
			return;
		}
		if (currentActNum%adventureMaxActNum >= adventureMaxActNum-1)
			return;

		// Paging forward needs the next act's first stage to be Clear, and NextCheckAct shows the
		// notice otherwise.
		if (NextCheckAct () != eAdventureClear.Clear)
			return;

		currentActNum++;

		SetActPanelTitle ();
		stageCellManager.SettingCell (currentActNum);
		SetEliteBtn ();
		SetHeroBtn ();
		CheckActNumActivePageBtn ();
		SetMapImage ();
		SetSoulStoneIcon ();
	}

	/// <summary>
	/// Hides prev on a tier's first act and next on its last, matching the modulo limits in the
	/// paging handlers.
	/// </summary>
	void CheckActNumActivePageBtn ()
	{
		if (currentActNum % adventureMaxActNum == 0)
			prevPageBtn.gameObject.SetActive (false);
		else
			prevPageBtn.gameObject.SetActive (true);
		
		if (currentActNum % adventureMaxActNum >= adventureMaxActNum - 1)
			nextPageBtn.gameObject.SetActive (false);
		else
			nextPageBtn.gameObject.SetActive (true);
	}

	void SetEliteBtn ()
	{
		if (!EpicTales.s_Instance.GetNormalAdventureClear (1001, 100112))
		{
			eliteBtnLockImage.gameObject.SetActive (true);
			eliteBtnText.gameObject.SetActive (false);
			eliteBtnImage.sprite = eliteBtnDisableSprite;
			eliteBtnNoti.SetActive (false);
		}
		else
		{
			eliteBtnLockImage.gameObject.SetActive (false);
			eliteBtnText.gameObject.SetActive (true);
			eliteBtnImage.sprite = eliteBtnEnableSprite;

			eliteBtnNoti.SetActive (false);
			// The notice is only computed on the normal tier. It looks at the elite act in the
			// same place (currentActNum + adventureMaxActNum) for a stage that is Clear while its
			// ClearCount is still 0.
			if (currentActNum >= 0 && currentActNum < adventureMaxActNum)
			{
				int number = currentActNum + adventureMaxActNum;
				List<StageElement> stageElementDic = adventureDic[adventureKeyList[number]].stageElement;
				for (int j = 0; j < stageElementDic.Count; j++)
				{
					if (EpicTales.s_Instance.GetAdventureClear (adventureKeyList[number], stageElementDic[j].StageNum) == eAdventureClear.Clear && stageElementDic[j].ClearCount == 0)
					{
						eliteBtnNoti.SetActive (true);
						break;
					}
				}
			}
		}
	}

	public void SetHeroBtn ()
	{
		if (EpicTales.s_Instance.GetNormalAdventureClear (1010, 101012))
		{
			heroBtnLockImage.gameObject.SetActive (false);
			heroBtnText.gameObject.SetActive (true);
			heroBtnImage.sprite = heroBtnEnableSprite;

			// The label shows the 1-based hero step.
			heroBtnText.text = string.Format (Translation.GetStr(4285), selectHeroStep + 1);
		}
		else
		{
			heroBtnLockImage.gameObject.SetActive (true);
			heroBtnText.gameObject.SetActive (false);
			heroBtnImage.sprite = heroBtnDisableSprite;

			heroBtnText.text = Translation.GetStr (10109);
		}

		// Runs after the tier highlight is set, since the crown panels appear only while the hero
		// highlight is active.
		SettingHeroObjs ();
	}

	void SetActPanelTitle ()
	{
		// The tier is chosen by position: below adventureMaxActNum is normal, below twice that is
		// elite, and anything higher is hero.
		if (currentActNum < adventureMaxActNum)
		{
			actPanelBG.sprite = normalPanelSprite;
		}
		else if (currentActNum >= adventureMaxActNum && currentActNum < adventureMaxActNum*2)
		{
			actPanelBG.sprite = elitePanelSprite;
		}
		else
		{
			actPanelBG.sprite = heroPanelSprite;
		}
		mapPanelTitle.text = Translation.GetStr (adventureDic[adventureKeyList[currentActNum]].ActNameID);
	}

	void SetMapImage ()
	{
		// The key is the place in the tier. The file name writes place+1 as two digits, so place 4
		// loads HeroHistory_Bg_05.
		if (adventureBGDic.ContainsKey (currentActNum%adventureMaxActNum))
		{
			mapImage.sprite = adventureBGDic[currentActNum%adventureMaxActNum];
		}
		else
		{
			int number = (currentActNum%adventureMaxActNum)+1;
			Sprite sprite = BundleResources.Load<Sprite> (string.Format ("Texture/UI/AdventureUI/HeroHistory_Bg_{0}{1}", number/10, number%10));
			adventureBGDic.Add (currentActNum%adventureMaxActNum, sprite);

			mapImage.sprite = sprite;
		}
	}

	eAdventureClear NextCheckAct ()
	{
		// Checks the first stage of the next act within the tier that is shown.
		List<StageElement> stageElementList = adventureDic[adventureKeyList[currentActNum+1]].stageElement;
		// The caller pages only when this returns Clear. Each of the three closed statuses gets
		// its own notice, and any other status passes through silently.
		eAdventureClear bNotOpen = EpicTales.s_Instance.GetAdventureClear (adventureKeyList[currentActNum+1], stageElementList[0].StageNum);
		if (bNotOpen == eAdventureClear.NotClear)
		{
			UIManager.s_Instance.ShowPopup (POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting (Translation.GetStr (395));
		}
		else if (bNotOpen == eAdventureClear.NotOpen)
		{
			UIManager.s_Instance.ShowPopup (POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting (Translation.GetStr (currentActNum >= adventureMaxActNum*2 ? 4238 : 4237));
		}
		else if (bNotOpen == eAdventureClear.NotReqLv)
		{
			UIManager.s_Instance.ShowPopup (POPUPNAME_E.NoticePopup, false);
			// Level requirement text reads the next absolute act, as the clear check above does.
			UIManager.s_Instance.m_NoticePopup.Setting (string.Format (Translation.GetStr (396), (adventureDic[adventureKeyList[currentActNum+1]].RequireLv)));
		}
		return bNotOpen;
	}

	public void ClickNormalStageBtn ()
	{
		if (normalBtnSelectImage.gameObject.activeSelf)
			return;

		// Keeps the place and drops the tier: position 17 with 15 per tier becomes 2. ActLevel
		// stores the tier's starting position.
		currentActNum = currentActNum % adventureMaxActNum;
		PlayerPrefsMgr.SaveValue ("ActLevel", 0);

		SetActPanelTitle ();
		stageCellManager.SettingCell (currentActNum);
		heroBtnDropBox.gameObject.SetActive (false);
		CheckCurrentBtn ();
		SetEliteBtn ();
		SetHeroBtn ();
		SetSoulStoneIcon ();
	}

	public void ClickEliteStageBtn ()
	{
		if (!EpicTales.s_Instance.GetNormalAdventureClear (1001, 100112))
		{
			UIManager.s_Instance.ShowPopup (POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting (string.Format (Translation.GetStr (6082), 1, 12));
		}
		else
		{
			if (eliteBtnSelectImage.gameObject.activeSelf)
				return;

			// Moves to the same place in the elite tier: 2 becomes 17 with 15 per tier.
			currentActNum = currentActNum % adventureMaxActNum + adventureMaxActNum;
			PlayerPrefsMgr.SaveValue ("ActLevel", adventureMaxActNum);

			SetActPanelTitle ();
			stageCellManager.SettingCell (currentActNum);
			heroBtnDropBox.gameObject.SetActive (false);
			CheckCurrentBtn ();
			SetEliteBtn ();
			SetHeroBtn ();
			SetSoulStoneIcon ();
		}
	}

	public void ClickHeroStageBtn ()
	{
		if (!EpicTales.s_Instance.GetNormalAdventureClear (1010, 101012))
		{
			UIManager.s_Instance.ShowPopup (POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting (string.Format (Translation.GetStr (6082), 10, 12));
			return;
		}
		else
		{
			// This button only toggles the step drop box. The tier switch happens in
			// SelectHeroDropBox.
			if (heroBtnDropBox.gameObject.activeSelf)
			{
				heroBtnDropBox.gameObject.SetActive (false);
				return;
			}
			else
			{
				heroBtnDropBox.gameObject.SetActive (true);
				heroBtnDropBox.SettingDropBox ();
			}
		}
	}

	public void SelectHeroDropBox ()
	{
		// Uses selectHeroStep as it stands: place 2, step 1 and 15 per tier give 2 + 15*3 = 47.
		currentActNum = currentActNum % adventureMaxActNum + adventureMaxActNum * (2+selectHeroStep);
		PlayerPrefsMgr.SaveValue ("ActLevel", adventureMaxActNum * (2+selectHeroStep));

		SetActPanelTitle ();
		stageCellManager.SettingCell (currentActNum);
		CheckCurrentBtn ();
		SetEliteBtn ();
		SetHeroBtn ();
		SetSoulStoneIcon ();
	}

	void CheckCurrentBtn ()
	{
		if (currentActNum < adventureMaxActNum)
		{
			normalBtnSelectImage.gameObject.SetActive (true);
			eliteBtnSelectImage.gameObject.SetActive (false);
			heroBtnSelectImage.gameObject.SetActive (false);
		}
		else if (currentActNum >= adventureMaxActNum && currentActNum < adventureMaxActNum*2)
		{
			normalBtnSelectImage.gameObject.SetActive (false);
			eliteBtnSelectImage.gameObject.SetActive (true);
			heroBtnSelectImage.gameObject.SetActive (false);
		}
		else
		{
			normalBtnSelectImage.gameObject.SetActive (false);
			eliteBtnSelectImage.gameObject.SetActive (false);
			heroBtnSelectImage.gameObject.SetActive (true);
		}
	}

	// 힘의 원천 아이콘 
	void SetSoulStoneIcon ()
	{
		// Hero tiers show no soul stone. Other tiers look up the act's SoulStoneItemVnum in the
		// item table.
		if (currentActNum >= adventureMaxActNum*2)
		{
			soulStoneObj.SetActive (false);
		}
		else
		{
			soulStoneObj.SetActive (true);
			int soulStoneVnum = adventureDic[adventureKeyList[currentActNum]].SoulStoneItemVnum;
			ItemElement soulStoneElement = EpicTales.s_Instance.m_protoDataMgr.itemElementDic[soulStoneVnum];

			soulStoneIcon.sprite = EpicTales.s_Instance.getSoulStoneAffiliationIcon (soulStoneElement.Affiliation);
			// The Quality text is split after its first character, which goes in the first label
			// with a trailing tilde. The text needs at least one character.
			soulStoneQText1.text = string.Format ("{0}~", soulStoneElement.Quality.ToString ().Substring (0,1)); 
			soulStoneQText2.text = soulStoneElement.Quality.ToString ().Substring (1);
		}
	}

	// 영웅왕관 버튼
	void SettingHeroObjs ()
	{
		if (heroBtnSelectImage.gameObject.activeSelf)
		{
			heroCrownObj.SetActive (true);
			actHeroCrownObj.SetActive (true);
			actHeroTitleName.text = string.Format (Translation.GetStr (4287), currentActNum%adventureMaxActNum + 1);
			heroCrownNum = 0;
			// heroCrownNum sums ClearStar over every act of the current hero step, not only the
			// act on screen.
			for (int i = adventureMaxActNum*(selectHeroStep+2); i < adventureMaxActNum*(selectHeroStep+3); i++)
			{
				List<StageElement> stageElementList = adventureDic[adventureKeyList[i]].stageElement;
				for (int j = 0; j < stageElementList.Count; j++)
				{
					heroCrownNum += stageElementList[j].ClearStar;
				}
			}

			List<StageElement> actStageElementList = adventureDic[adventureKeyList[currentActNum]].stageElement;
			// The total is the current act's stage count times 3 times adventureMaxActNum-1: 12
			// stages and 15 per tier give 504.
			heroCrownNumText.text = string.Format ("{0}/{1}", heroCrownNum, actStageElementList.Count*3*(adventureMaxActNum-1));

			actHeroCrownNum = 0;
			for (int i = 0; i < actStageElementList.Count; i++)
			{
				actHeroCrownNum += actStageElementList[i].ClearStar;
			}
			// The act target is fixed at 36, the same threshold the notice and the reward button
			// check.
			actHeroCrownNumText.text = string.Format ("{0}/{1}", actHeroCrownNum, 36);
		
			SetHeroCrownRewardNoti ();
		}
		else
		{
			heroCrownObj.SetActive (false);
			actHeroCrownObj.SetActive (false);
		}
	}

	/// <summary>
	/// Reads the crown counts cached by SettingHeroObjs, so the result is only current after that
	/// has run.
	/// </summary>
	public void SetHeroCrownRewardNoti ()
	{
		// 노티
		bool bHeroCrownNoti = false;
		// The reward table is keyed by 2+selectHeroStep. The notice lights once any entry's Count
		// is within heroCrownNum and IsAdventureCrownRewardRecv returns true for that entry.
		for (int i = 0; i < EpicTales.s_Instance.m_protoDataMgr.adventureHeroCrownRewardElementDic[2+selectHeroStep].HeroCrownDataList.Count; i++)
		{
			if (EpicTales.s_Instance.m_protoDataMgr.adventureHeroCrownRewardElementDic[2+selectHeroStep].HeroCrownDataList[i].Count <= heroCrownNum 
				&& EpicTales.s_Instance.IsAdventureCrownRewardRecv (selectHeroStep, i))
			{
				bHeroCrownNoti = true;
				break;
			}
		}
		heroCrownNoti.SetActive (bHeroCrownNoti);

		if (actHeroCrownNum >= 36 && EpicTales.s_Instance.IsAdventureActCrownRewardRecv (selectHeroStep, currentActNum % adventureMaxActNum))
		{
			actHeroCrownNoti.SetActive (true);
		}
		else
		{
			actHeroCrownNoti.SetActive (false);
		}
	}

	public void ClickAdventureCrownRewardBtn ()
	{
		UIManager.s_Instance.ShowPopup (POPUPNAME_E.AdventureCrownRewardPopup, false);
		UIManager.s_Instance.m_AdventureCrownRewardPopup.SettingPopup ();
	}

	public void ClickActCrownRewardBtn ()
	{
		// Checks run in order: a count below 36, then IsAdventureActCrownRewardRecv returning
		// false, then a step above m_iAdventureHeroStep. Each shows its own notice and stops
		// before the reward popup.
		if (actHeroCrownNum < 36)
		{
			UIManager.s_Instance.ShowPopup (POPUPNAME_E.NoticePopup, false);
			UIManager.s_Instance.m_NoticePopup.Setting (Translation.GetStr (4303));
			return;
		}
		else
		{
			if (!(EpicTales.s_Instance.IsAdventureActCrownRewardRecv (selectHeroStep, currentActNum % adventureMaxActNum)))
			{
				UIManager.s_Instance.ShowPopup (POPUPNAME_E.NoticePopup, false);
				UIManager.s_Instance.m_NoticePopup.Setting (Translation.GetStr (10168));
				return;
			}

			if (selectHeroStep > EpicTales.s_Instance.m_iAdventureHeroStep)
			{
				UIManager.s_Instance.ShowPopup (POPUPNAME_E.NoticePopup, false);
				UIManager.s_Instance.m_NoticePopup.Setting (Translation.GetStr (4300));
				return;
			}

			UIManager.s_Instance.ShowPopup (POPUPNAME_E.ActCrownRewardPopup, false);
			UIManager.s_Instance.m_ActCrownRewardPopup.SettingPopup ();
		}
	}
}
