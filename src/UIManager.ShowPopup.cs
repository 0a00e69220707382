/*
 * Shows one popup chosen by its enum kind, creating that popup's instance the first time it is
 * asked for and reusing it after that. Unless BeforeMode is set, most kinds are first recorded in
 * mlst_BeforePopupInfo together with the menu showing at the time. The same kinds then turn on the
 * shared dim background and become m_isShowPopup. The switch finds or builds the popup, calls Init
 * only when it creates one, and calls Show on every request; the eight kinds that are not placed
 * in mt_PopupGrid skip both the history and the background steps. The call ends by pointing
 * currentShowingCanvas at the popup grid.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class UIManager : MonoBehaviour {

	/// <summary>
	/// PopupKind picks the popup, and for most kinds its enum name is also the prefab name under
	/// ms_PopupRoot. BeforeMode true suppresses only the history record; the background step,
	/// m_isShowPopup and the show step still run. Asking twice for the same kind shows the same
	/// cached instance again rather than building a second copy.
	/// </summary>
	public void ShowPopup(POPUPNAME_E PopupKind, bool BeforeMode = false)
	{
		// NONE means no popup. Returning here leaves the history, the dim background,
		// m_isShowPopup and currentShowingCanvas exactly as they were.
		if(PopupKind == POPUPNAME_E.NONE)
		{
			return;
		}

		// With BeforeMode left false, a grid-hosted kind gets a history record before it is shown;
		// with true, the code goes straight to the background step and the history list is
		// untouched.
		if(BeforeMode== false)
		{
			// These eight kinds are exactly the ones the switch below does not parent to
			// mt_PopupGrid: three sit under Canvas, one under TutorialTouchCanvas and four stay at
			// the scene root. The same list is repeated in the next condition, and both must stay
			// identical, or a kind would be recorded in history without dimming the background, or
			// the reverse.
			if(PopupKind != POPUPNAME_E.NoticePopup 
				&& PopupKind != POPUPNAME_E.TermsNotSatisfyPopup
			    && PopupKind != POPUPNAME_E.LordLevelUpPopup
                && PopupKind != POPUPNAME_E.HeroViewPopup
                && PopupKind != POPUPNAME_E.HeroPlaceEquipGradeUpPopup
                && PopupKind != POPUPNAME_E.HeroUpgradePopup
                && PopupKind != POPUPNAME_E.LegendEquipItemGetPopup
                && PopupKind != POPUPNAME_E.TutorialRewardPopup)
			{
				// The record pairs the requested kind with m_isShowMenu, the menu visible at this
				// moment. One record is appended per call whether or not the kind matches
				// m_isShowPopup, so showing the same kind twice leaves two entries in
				// mlst_BeforePopupInfo.
				var popupInfo = new PopupInfo();
				popupInfo.m_PopupName = PopupKind;
				popupInfo.m_TargetMenu = m_isShowMenu;

                if (popupInfo.m_PopupName != m_isShowPopup)
                {
                    mlst_BeforePopupInfo.Add(popupInfo);
                }
                else
                {
                    mlst_BeforePopupInfo.Add(popupInfo);
                }
			}
		}

		// For the grid-hosted kinds the dim background is switched on and the kind becomes
		// m_isShowPopup. For the eight excluded kinds neither changes, so m_isShowPopup keeps
		// naming the grid popup that was tracked before the call.
		if(PopupKind != POPUPNAME_E.NoticePopup 
			&& PopupKind != POPUPNAME_E.TermsNotSatisfyPopup
            && PopupKind != POPUPNAME_E.LordLevelUpPopup
            && PopupKind != POPUPNAME_E.HeroViewPopup
            && PopupKind != POPUPNAME_E.HeroPlaceEquipGradeUpPopup
            && PopupKind != POPUPNAME_E.HeroUpgradePopup
            && PopupKind != POPUPNAME_E.LegendEquipItemGetPopup
            && PopupKind != POPUPNAME_E.TutorialRewardPopup)
		{
			mg_PopupBackGround.SetActive(true);
			m_isShowPopup = PopupKind;
		}

		// Each case has the same shape: if the cached field is null, build or find the instance,
		// then call Show. Unity's == treats a destroyed object as null, so a popup destroyed
		// elsewhere is rebuilt on its next request. A kind with no case here still got the history
		// record and background above, but nothing is shown.
		switch(PopupKind)
		{
		case POPUPNAME_E.NoticePopup :
			{
				// The notice popup lives under the root Canvas, not the grid, and is looked up by
				// name before anything is loaded, so an instance already in the hierarchy is
				// adopted instead of duplicated.
				if(m_NoticePopup == null)
				{
					// The result of the Canvas lookup is used without a check, so this path needs
					// a child named Canvas under EpicTales.s_Instance; only the inner FindChild
					// may come back null, which selects the load branch.
					var root = EpicTales.s_Instance.gameObject.transform.FindChild("Canvas").FindChild("NoticePopup");
					if(root == null)
					{
						// The prefab path is ms_PopupRoot followed by the enum name, here
						// ms_PopupRoot + "NoticePopup"; the prefab must carry the same name as the
						// enum member.
						var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
						var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
						// Instantiate names the copy with a "(Clone)" suffix; renaming it to the
						// exact child name is what lets the FindChild lookup above match it on a
						// later call.
						popup.name = "NoticePopup";
                        // SetParent with one argument keeps the world position, and no local
                        // position or scale reset follows for this popup.
                        popup.transform.SetParent(EpicTales.s_Instance.gameObject.transform.FindChild("Canvas"));
						m_NoticePopup = popup.GetComponent<NoticePopup>();
						m_NoticePopup.Init();
					}
					else
					{
						// An adopted instance is not passed through Init; only instances created
						// on this call are initialised here.
						m_NoticePopup = root.GetComponent<NoticePopup>();
					}
				}

				m_NoticePopup.Show();
			}

			break;

		case POPUPNAME_E.UserInfoPopup :
			{
				if(m_UserInfoPopup == null)
				{
					// Grid-hosted popups are instantiated at mv3_UICreatePos and then moved under
					// mt_PopupGrid, so the grid is their container for as long as they exist.
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);
					// GetComponent reads the script from the root object of the new instance, so
					// the UserInfoPopup component has to sit on the prefab's root, not on a child.
					m_UserInfoPopup = popup.GetComponent<UserInfoPopup>();
					// Init runs only on this creation path; later requests reuse the cached
					// m_UserInfoPopup and go straight to Show.
					m_UserInfoPopup.Init();
				}

				// Show runs on every call, whether the instance was just built or already cached.
				m_UserInfoPopup.Show();
			}

			break;

		case POPUPNAME_E.EquipUpgradePopup :
			{
				if(m_EquipUpgradePopup == null)
				{
					// Loads ms_PopupRoot + "EquipUpgradePopup"; renaming the enum member means
					// renaming the prefab too, since the path is built from ToString.
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);
					m_EquipUpgradePopup = popup.GetComponent<EquipUpgradePopup>();
					m_EquipUpgradePopup.Init();
				}
                
				m_EquipUpgradePopup.Show();
			}

			break;

		case POPUPNAME_E.DayRewardPopup :
			{
				if(m_DayRewardPopup == null)
				{
					// Same load-instantiate-parent-Init sequence as the grid popups above, with
					// the path ending in "DayRewardPopup".
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);
					m_DayRewardPopup = popup.GetComponent<DayRewardPopup>();
					m_DayRewardPopup.Init();
				}

				m_DayRewardPopup.Show();
			}

			break;

		case POPUPNAME_E.OptionPopup :
			{
				if(m_OptionPopup == null)
				{
					// Only the first OptionPopup request pays for loading and instantiating; the
					// cached instance keeps its state between shows because it is not rebuilt.
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);
					m_OptionPopup = popup.GetComponent<OptionPopup>();
					m_OptionPopup.Init();
				}

				m_OptionPopup.Show();
			}

			break;

		case POPUPNAME_E.HeroSummonPopup :
			{
				if(m_HeroSummonPopup == null)
				{
					// The prefab for this kind is looked up as ms_PopupRoot + "HeroSummonPopup".
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);
					m_HeroSummonPopup = popup.GetComponent<HeroSummonPopup>();
					m_HeroSummonPopup.Init();
				}

				m_HeroSummonPopup.Show();
			}

			break;

		case POPUPNAME_E.HeroBoardPopup :
			{
				if(m_HeroBoardPopup == null)
				{
					// The HeroBoardPopup instance is parented to the grid without any position or
					// scale reset, so its placement depends on the world position and scale it had
					// when created.
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);
					m_HeroBoardPopup = popup.GetComponent<HeroBoardPopup>();
					m_HeroBoardPopup.Init();
				}

				m_HeroBoardPopup.Show();
			}

			break;

		case POPUPNAME_E.UseFoodHeroPopup :
			{
				if(m_UseFoodHeroPopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					// SetParent keeps world position and scale, so the popup's local values would
					// depend on where the grid sits; zeroing anchoredPosition puts its pivot on
					// its anchor point, and scale 1 restores prefab size inside the grid.
					var rect = popup.GetComponent<RectTransform>();
					rect.anchoredPosition = Vector2.zero;
					rect.localScale = new Vector3(1f,1f,1f);

					// The component fetched here is InventoryUseFoodHeroPopup, not a class named
					// after the enum kind, while the prefab path still uses "UseFoodHeroPopup".
					m_UseFoodHeroPopup = popup.GetComponent<InventoryUseFoodHeroPopup>();
					m_UseFoodHeroPopup.Init();
				}

				m_UseFoodHeroPopup.Show();
			}

			break;

		case POPUPNAME_E.RankingListPopup :
			{
				// The cache field m_RankingListPoup is the one tested and filled here, so any code
				// that clears this popup must clear that same field.
				if(m_RankingListPoup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					// Same reset as the food popup: without it, the world-keeping SetParent can
					// leave an offset and a grid-dependent scale.
					var rect = popup.GetComponent<RectTransform>();
					rect.anchoredPosition = Vector2.zero;
					rect.localScale = new Vector3(1f,1f,1f);

					m_RankingListPoup = popup.GetComponent<RankingListPopup>();
					m_RankingListPoup.Init();
				}

				m_RankingListPoup.Show();
			}

			break;

		case POPUPNAME_E.NineUnitSelectPopup :
			{
				if(m_NineUnitSelectPopup == null)
				{
					// Unlike the bundle-loaded popups, this prefab comes from the
					// nineUnitSelectPopup field on EpicTales.s_Instance, so no ms_PopupRoot path
					// is involved and the prefab name need not match the enum.
					var obj = EpicTales.s_Instance.nineUnitSelectPopup;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					// Position and scale are reset after parenting, as for the other grid popups
					// that need to sit at their anchors.
					var rect = popup.GetComponent<RectTransform>();
					rect.anchoredPosition = Vector2.zero;
					rect.localScale = new Vector3(1f,1f,1f);

					m_NineUnitSelectPopup = popup.GetComponent<NineUnitSelectPopup>();
					m_NineUnitSelectPopup.Init();
				}

				m_NineUnitSelectPopup.Show();
			}

			break;

		case POPUPNAME_E.HeroEquipReinforcePopup :
			{
				if(m_HeroEquipReinforcePopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					// Anchored position zero and unit scale make the reinforce popup line up with
					// the grid regardless of where mv3_UICreatePos puts it in world space.
					var rect = popup.GetComponent<RectTransform>();
					rect.anchoredPosition = Vector2.zero;
					rect.localScale = new Vector3(1f,1f,1f);

					m_HeroEquipReinforcePopup = popup.GetComponent<HeroEquipReinforcePopup>();
					m_HeroEquipReinforcePopup.Init();
				}

				m_HeroEquipReinforcePopup.Show();
			}

			break;

		case POPUPNAME_E.HeroUpgradePopup :
			{
				if(m_HeroUpgradePopup == null)
				{
					// No SetParent follows, so this popup stays at the scene root at
					// mv3_UICreatePos; that matches its place in the exclusion lists above, so it
					// gets no history record or background.
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					m_HeroUpgradePopup = popup.GetComponent<HeroUpgradePopup>();
					m_HeroUpgradePopup.Init();
				}

				m_HeroUpgradePopup.Show();
			}

			break;

		case POPUPNAME_E.HeroGradeUpPopup:
			{
				if(m_HeroGradeUpPopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					// Unlike HeroUpgradePopup just above, this grade-up popup is grid-hosted, so
					// it is recorded in history, dims the background and has its position and
					// scale reset.
					popup.transform.SetParent(mt_PopupGrid);

					var rect = popup.GetComponent<RectTransform>();
					rect.anchoredPosition = Vector2.zero;
					rect.localScale = new Vector3(1f,1f,1f);

					m_HeroGradeUpPopup = popup.GetComponent<HeroGradeUpPopup>();
					m_HeroGradeUpPopup.Init();
				}

				m_HeroGradeUpPopup.Show();
			}

			break;

		case POPUPNAME_E.LordLevelUpPopup:
			{
				if(m_LordLevelUpPopup == null)
				{
					// Second Canvas-hosted popup, found by the child name "LordLevelUpPopup"
					// before any load; like the notice popup it is excluded from history and
					// background.
					var root = EpicTales.s_Instance.gameObject.transform.FindChild("Canvas").FindChild("LordLevelUpPopup");
					if(root == null)
					{
						var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
						var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
						// The exact name set here is what the FindChild lookup above searches for
						// next time.
						popup.name = "LordLevelUpPopup";
                        popup.transform.SetParent(EpicTales.s_Instance.gameObject.transform.FindChild("Canvas"));
						m_LordLevelUpPopup = popup.GetComponent<LordLevelUpPopup>();
						m_LordLevelUpPopup.Init();
					}
					else
					{
						// An adopted LordLevelUpPopup skips Init, as with the notice popup.
						m_LordLevelUpPopup = root.GetComponent<LordLevelUpPopup>();
					}
				}

				m_LordLevelUpPopup.Show();
			}

			break;
            
		case POPUPNAME_E.ShopBuyResultPopup:
			{
				if(m_ShopBuyResultPopup == null)
				{
					// Path example for a grid popup: ms_PopupRoot + "ShopBuyResultPopup".
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);
					m_ShopBuyResultPopup = popup.GetComponent<ShopBuyResultPopup>();
					m_ShopBuyResultPopup.Init();
				}

				m_ShopBuyResultPopup.Show();
			}

			break;

		case POPUPNAME_E.TermsNotSatisfyPopup:
			{
				if(m_TermsNotSatisfyPopup == null)
				{
					// Third Canvas-hosted popup; an instance already under Canvas named
					// "TermsNotSatisfyPopup" is reused without Init.
					var root = EpicTales.s_Instance.gameObject.transform.FindChild("Canvas").FindChild("TermsNotSatisfyPopup");
					if(root == null)
					{
						var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
						var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
						popup.name = "TermsNotSatisfyPopup";
                        // Parenting to Canvas rather than mt_PopupGrid keeps this popup outside
                        // the grid even though currentShowingCanvas is still set to the grid at
                        // the end.
                        popup.transform.SetParent(EpicTales.s_Instance.gameObject.transform.FindChild("Canvas"));
						m_TermsNotSatisfyPopup = popup.GetComponent<TermsNotSatisfyPopup>();
						m_TermsNotSatisfyPopup.Init();
					}
					else
					{
						m_TermsNotSatisfyPopup = root.GetComponent<TermsNotSatisfyPopup>();
					}
				}

                m_TermsNotSatisfyPopup.Show();
			}

			break;

		case POPUPNAME_E.AutoBattleRewardPopup:
			{
				if(m_AutoBattleRewardPopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);
					m_AutoBattleRewardPopup = popup.GetComponent<AutoBattleRewardPopup>();
					m_AutoBattleRewardPopup.Init();
				}

				m_AutoBattleRewardPopup.Show();
			}

			break;

		case POPUPNAME_E.MailDetailPopup:
			{
				if(m_MailDetailPopup == null)
				{
					// Loads ms_PopupRoot + "MailDetailPopup"; the detail popup is created once and
					// reused for every later request.
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);
					m_MailDetailPopup = popup.GetComponent<MailDetailPopup>();
					m_MailDetailPopup.Init();
				}

				m_MailDetailPopup.Show();
			}

			break;

		case POPUPNAME_E.AchievementRewardPopup:
			{
				if(m_AchievementRewardPopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);
					m_AchievementRewardPopup = popup.GetComponent<AchievementRewardPopup>();
					m_AchievementRewardPopup.Init();
				}

				m_AchievementRewardPopup.Show();
			}

			break;

		case POPUPNAME_E.ChangePortraitPopup:
			{
				if(m_ChangePortraitPopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					// ChangePortraitPopup is grid-hosted, so showing it also updates m_isShowPopup
					// and adds a history entry unless BeforeMode is true.
					popup.transform.SetParent(mt_PopupGrid);
					m_ChangePortraitPopup = popup.GetComponent<ChangePortraitPopup>();
					m_ChangePortraitPopup.Init();
				}

				m_ChangePortraitPopup.Show();
			}

			break;

		case POPUPNAME_E.SkillGemBuyPopup:
			{
				if(m_SkillGemBuyPopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);
					m_SkillGemBuyPopup = popup.GetComponent<SkillGemBuyPopup>();
					m_SkillGemBuyPopup.Init();
				}

				m_SkillGemBuyPopup.Show();
			}

			break;

		case POPUPNAME_E.HeroPlaceFoodPopup:
			{
				if(m_HeroPlaceFoodPopup == null)
				{
					// No position or scale reset follows for HeroPlaceFoodPopup; it keeps whatever
					// local values the world-keeping SetParent produced.
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					m_HeroPlaceFoodPopup = popup.GetComponent<HeroPlaceFoodPopup>();
					m_HeroPlaceFoodPopup.Init();
				}

				m_HeroPlaceFoodPopup.Show();
			}

			break;

		case POPUPNAME_E.HeroViewPopup:
			{
				if(m_HeroViewPopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					// HeroViewPopup is left where Instantiate placed it, outside mt_PopupGrid, and
					// is one of the kinds that leave m_isShowPopup and the background unchanged.
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
                    
					m_HeroViewPopup = popup.GetComponent<HeroViewPopup>();
					m_HeroViewPopup.Init();
				}

				m_HeroViewPopup.Show();
			}

			break;

		case POPUPNAME_E.HeroPlaceEquipGradeUpPopup:
			{
				if(m_HeroPlaceEquipGradeUpPopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					// Also left at the scene root without a parent, matching its place in both
					// exclusion lists.
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					m_HeroPlaceEquipGradeUpPopup = popup.GetComponent<HeroPlaceEquipGradeUpPopup>();
					m_HeroPlaceEquipGradeUpPopup.Init();
				}

				m_HeroPlaceEquipGradeUpPopup.Show();
			}

			break;

		case POPUPNAME_E.LegendEquipItemGetPopup:
			{
				if(m_LegendEquipItemGetPopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					// LegendEquipItemGetPopup is the fourth popup left unparented; it is not added
					// to history and does not dim the background.
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);

					m_LegendEquipItemGetPopup = popup.GetComponent<LegendEquipItemGetPopup>();
					m_LegendEquipItemGetPopup.Init();
				}

				m_LegendEquipItemGetPopup.Show();
			}

			break;

		case POPUPNAME_E.CharacterGetStagePopup:
			{
				if(m_CharacterGetStagePopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					m_CharacterGetStagePopup = popup.GetComponent<CharacterGetStagePopup>();
					m_CharacterGetStagePopup.Init();
				}

				m_CharacterGetStagePopup.Show();
			}

			break;

		case POPUPNAME_E.ChoosePopup:
			{
				if(m_ChoosePopup == null)
				{
					// ChoosePopup is cached like the others, so each request shows the same
					// instance with whatever state its last use left in it.
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					m_ChoosePopup = popup.GetComponent<ChoosePopup>();
					m_ChoosePopup.Init();
				}

				m_ChoosePopup.Show();
			}

			break;

		case POPUPNAME_E.ArenaLogListPopup:
			{
				if(m_ArenaLogListPopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					m_ArenaLogListPopup = popup.GetComponent<ArenaLogListPopup>();
					m_ArenaLogListPopup.Init();
				}

				m_ArenaLogListPopup.Show();
			}

			break;

		case POPUPNAME_E.CoinExchangeResultPopup:
			{
				if(m_CoinExchangeResultPopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					m_CoinExchangeResultPopup = popup.GetComponent<CoinExchangeResultPopup>();
					m_CoinExchangeResultPopup.Init();
				}

				m_CoinExchangeResultPopup.Show();
			}

			break;

		case POPUPNAME_E.SelectGuildMarkPopup:
			{
				if(m_SelectGuildMarkPopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					m_SelectGuildMarkPopup = popup.GetComponent<SelectGuildMarkPopup>();
					m_SelectGuildMarkPopup.Init();
				}

				m_SelectGuildMarkPopup.Show();
			}

			break;

		case POPUPNAME_E.GuildDinnerPopup:
			{
				if(m_GuildDinnerPopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					m_GuildDinnerPopup = popup.GetComponent<GuildDinnerPopup>();
					m_GuildDinnerPopup.Init();
				}

				m_GuildDinnerPopup.Show();
			}
			break;

		case POPUPNAME_E.GiveGuildReaderPopup:
			{
				if(m_GiveGuildReaderPopup == null)
				{
					// The prefab is looked up as ms_PopupRoot + "GiveGuildReaderPopup", spelled as
					// the enum member stands.
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					m_GiveGuildReaderPopup = popup.GetComponent<GiveGuildReaderPopup>();
					m_GiveGuildReaderPopup.Init();
				}

				m_GiveGuildReaderPopup.Show();
			}
			break;

		case POPUPNAME_E.GuildBreakPopup:
			{
				if(m_GuildBreakPopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					m_GuildBreakPopup = popup.GetComponent<GuildBreakPopup>();
					m_GuildBreakPopup.Init();
				}

				m_GuildBreakPopup.Show();
			}
			break;

		case POPUPNAME_E.SoulStoneEquipOutPopup:
			{
				if(m_SoulStoneEquipOutPopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					m_SoulStoneEquipOutPopup = popup.GetComponent<SoulStoneEquipOutPopup>();
					m_SoulStoneEquipOutPopup.Init();
				}

				m_SoulStoneEquipOutPopup.Show();
			}
			break;

		case POPUPNAME_E.SoulStoneReinforcePopup:
			{
				if(m_SoulStoneReinforcePopup == null)
				{
					// The soul stone popups each have their own cached field and prefab, so
					// showing one does not create or reuse another.
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					m_SoulStoneReinforcePopup = popup.GetComponent<SoulStoneReinforcePopup>();
					m_SoulStoneReinforcePopup.Init();
				}

				m_SoulStoneReinforcePopup.Show();
			}
			break;

		case POPUPNAME_E.SoulStoneChangePopup:
			{
				if(m_SoulStoneChangePopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					m_SoulStoneChangePopup = popup.GetComponent<SoulStoneChangePopup>();
					m_SoulStoneChangePopup.Init();
				}

				m_SoulStoneChangePopup.Show();
			}
			break;

		case POPUPNAME_E.GuildWithdrawalPopup:
			{
				if(m_GuildWithdrawalPopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					m_GuildWithdrawalPopup = popup.GetComponent<GuildWithdrawalPopup>();
					m_GuildWithdrawalPopup.Init();
				}

				m_GuildWithdrawalPopup.Show();
			}

			break;
		
		case POPUPNAME_E.MagicsocietyPopup:
			{
				if(m_MagicsocietyPopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					m_MagicsocietyPopup = popup.GetComponent<MagicsocietyPopup>();
					m_MagicsocietyPopup.Init();
				}

				m_MagicsocietyPopup.Show();
			}

			break;
		
		case POPUPNAME_E.MinePopup:
			{
				if(m_MinePopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					m_MinePopup = popup.GetComponent<MinePopup>();
					m_MinePopup.Init();
				}

				m_MinePopup.Show();
			}

			break;
		
		case POPUPNAME_E.PortPopup:
			{
				if(m_PortPopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					m_PortPopup = popup.GetComponent<PortPopup>();
					m_PortPopup.Init();
				}

				m_PortPopup.Show();
			}

			break;
		
		case POPUPNAME_E.TownPopup:
			{
				if(m_TownPopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					m_TownPopup = popup.GetComponent<TownPopup>();
					m_TownPopup.Init();
				}

				m_TownPopup.Show();
			}

			break;

		case POPUPNAME_E.InventoryAutoSellPopup:
			{
				if(m_InventoryAutoSellPopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					// Parented to the grid directly after instantiation, with no reset of position
					// or scale.
					popup.transform.SetParent(mt_PopupGrid);
					m_InventoryAutoSellPopup = popup.GetComponent<InventoryAutoSellPopup>();
					m_InventoryAutoSellPopup.Init();
				}

				m_InventoryAutoSellPopup.Show();
			}

			break;

		case POPUPNAME_E.AbyssRewardListPopup:
			{
				if(m_AbyssRewardListPopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);
					m_AbyssRewardListPopup = popup.GetComponent<AbyssRewardListPopup>();
					m_AbyssRewardListPopup.Init();
				}

				m_AbyssRewardListPopup.Show();
			}

			break;

		case POPUPNAME_E.ItemSellPopup:
			{
				if(m_ItemSellPopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);
					m_ItemSellPopup = popup.GetComponent<ItemSellPopup>();
					m_ItemSellPopup.Init();
				}

				m_ItemSellPopup.Show();
			}

			break;

		case POPUPNAME_E.HelpPopup:
			{
				if(m_HelpPopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					// Path example: ms_PopupRoot + "HelpPopup".
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);
					m_HelpPopup = popup.GetComponent<HelpPopup>();
					m_HelpPopup.Init();
				}

				m_HelpPopup.Show();
			}
			break;

		case POPUPNAME_E.HeroStoryLastRewardPopup:
			{
				if(m_HeroStoryLastRewardPopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					m_HeroStoryLastRewardPopup = popup.GetComponent<HeroStoryLastRewardPopup>();
					m_HeroStoryLastRewardPopup.Init();
				}

				m_HeroStoryLastRewardPopup.Show();
			}

			break;

		case POPUPNAME_E.HeroStoryGiveUpPopup:
			{
				if(m_HeroStoryGiveUpPopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					m_HeroStoryGiveUpPopup = popup.GetComponent<HeroStoryGiveUpPopup>();
					m_HeroStoryGiveUpPopup.Init();
				}

				m_HeroStoryGiveUpPopup.Show();
			}
			break;

		case POPUPNAME_E.HeroUpGradeAskPopup:
			{
				if(m_HeroUpGradeAskPopup == null)
				{
					// Loads ms_PopupRoot + "HeroUpGradeAskPopup", with the capital G as the enum
					// member has it.
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					m_HeroUpGradeAskPopup = popup.GetComponent<HeroUpGradeAskPopup>();
					m_HeroUpGradeAskPopup.Init();
				}

				m_HeroUpGradeAskPopup.Show();
			}
			break;

		case POPUPNAME_E.HeroEquipGardeUpAskPopup:
			{
				if(m_HeroEquipGradeUpAskPopup == null)
				{
					// The path uses the enum spelling, so the prefab is found as ms_PopupRoot +
					// "HeroEquipGardeUpAskPopup", while the cache field and component type are
					// spelled HeroEquipGradeUpAskPopup.
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					m_HeroEquipGradeUpAskPopup = popup.GetComponent<HeroEquipGradeUpAskPopup>();
					m_HeroEquipGradeUpAskPopup.Init();
				}

				m_HeroEquipGradeUpAskPopup.Show();
			}

			break;

		case POPUPNAME_E.AskWakeUpReincarnationPopup:
			{
				if(m_AskWakeUpReincarnationPopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					m_AskWakeUpReincarnationPopup = popup.GetComponent<AskWakeUpReincarnationPopup>();
					m_AskWakeUpReincarnationPopup.Init();
				}

				m_AskWakeUpReincarnationPopup.Show();
			}

			break;

		case POPUPNAME_E.TrainingSchoolPopup:
			{
				if(m_TrainingShcoolPopup == null)
				{
					// The prefab name comes from the enum, "TrainingSchoolPopup", independent of
					// how the cache field m_TrainingShcoolPopup is spelled.
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					m_TrainingShcoolPopup = popup.GetComponent<TrainingSchoolPopup>();
					m_TrainingShcoolPopup.Init();
				}

				m_TrainingShcoolPopup.Show();
			}

			break;

		case POPUPNAME_E.TrainingAskPopup:
			{
				if(m_TrainingAskPopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					m_TrainingAskPopup = popup.GetComponent<TrainingAskPopup>();
					m_TrainingAskPopup.Init();
				}

				m_TrainingAskPopup.Show();
			}

			break;

		case POPUPNAME_E.ArenaResetPopup:
			{
				if(m_ArenaResetPopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					m_ArenaResetPopup = popup.GetComponent<ArenaResetPopup>();
					m_ArenaResetPopup.Init();
				}

				m_ArenaResetPopup.Show();
			}

			break;

		case POPUPNAME_E.CustomerCenterPopup:
			{
				if(m_CustomerCenterPopup == null)
				{
					// CustomerCenterPopup follows the plain grid pattern: load, instantiate,
					// parent, fetch the component, Init once.
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					m_CustomerCenterPopup = popup.GetComponent<CustomerCenterPopup>();
					m_CustomerCenterPopup.Init();
				}

				m_CustomerCenterPopup.Show();
			}

			break;

		case POPUPNAME_E.GameTermsPopup:
			{
				if(m_GameTermsPopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					m_GameTermsPopup = popup.GetComponent<GameTermsPopup>();
					m_GameTermsPopup.Init();
				}

				m_GameTermsPopup.Show();
			}

			break;

		case POPUPNAME_E.FusionExchangePopup:
			{
				if(m_FusionExchangePopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					m_FusionExchangePopup = popup.GetComponent<FusionExchangePopup>();
					m_FusionExchangePopup.Init();
				}

				m_FusionExchangePopup.Show();
			}

			break;

		case POPUPNAME_E.FusionExtractionPopup:
			{
				if(m_FusionExtractionPopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					m_FusionExtractionPopup = popup.GetComponent<FusionExtractionPopup>();
					m_FusionExtractionPopup.Init();
				}

				m_FusionExtractionPopup.Show();
			}

			break;

		case POPUPNAME_E.FusionExtractionCompletePopup:
			{
				if(m_FusionExtractionCompletePopup == null)
				{
					// Each step of the fusion flow has its own prefab and cached instance, so the
					// complete popup is loaded separately from the extraction popup.
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					m_FusionExtractionCompletePopup = popup.GetComponent<FusionExtractionCompletePopup>();
					m_FusionExtractionCompletePopup.Init();
				}

				m_FusionExtractionCompletePopup.Show();
			}

			break;

		case POPUPNAME_E.FusionSoulStoneInvenPopup:
			{
				if(m_FusionSoulStoneInvenPopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					m_FusionSoulStoneInvenPopup = popup.GetComponent<FusionSoulStoneInvenPopup>();
					m_FusionSoulStoneInvenPopup.Init();
				}

				m_FusionSoulStoneInvenPopup.Show();
			}

			break;

		case POPUPNAME_E.GuildJoinStateChangePopup:
			{
				if(m_GuildJoinStateChangePopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					m_GuildJoinStateChangePopup = popup.GetComponent<GuildJoinStateChangePopup>();
					m_GuildJoinStateChangePopup.Init();
				}

				m_GuildJoinStateChangePopup.Show();
			}

			break;

		case POPUPNAME_E.GuildChangeLevelPopup:
			{
				if(m_GuildChangeLevelPopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					m_GuildChangeLevelPopup = popup.GetComponent<GuildChangeLevelPopup>();
					m_GuildChangeLevelPopup.Init();
				}

				m_GuildChangeLevelPopup.Show();
			}

			break;

		case POPUPNAME_E.ChangeUserNamePopup:
			{
				if(m_ChangeUserNamePopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					m_ChangeUserNamePopup = popup.GetComponent<ChangeUserNamePopup>();
					m_ChangeUserNamePopup.Init();
				}

				m_ChangeUserNamePopup.Show();
			}

			break;

		case POPUPNAME_E.NotificationPopup:
			{
				if(m_NotificationPopup == null)
				{
					// Distinct from NoticePopup: this one is grid-hosted, loaded fresh from
					// ms_PopupRoot and recorded in history, with no lookup under Canvas first.
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);
					m_NotificationPopup = popup.GetComponent<NotificationPopup>();
					m_NotificationPopup.Init();
				}

				m_NotificationPopup.Show();
			}

			break;

		case POPUPNAME_E.LordMemoryPopup:
			{
				if(m_LordMemoryPopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);
					m_LordMemoryPopup = popup.GetComponent<LordMemoryPopup>();
					m_LordMemoryPopup.Init();
				}
                m_LordMemoryPopup.Show();
			}

			break;

		case POPUPNAME_E.EventPopup:
			{
				if(m_EventPopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);
					m_EventPopup = popup.GetComponent<EventPopup>();
					m_EventPopup.Init();
				}

				m_EventPopup.Show();
			}
			break;

		case POPUPNAME_E.GuildKickPopup:
			{
				if(m_GuildKickPopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					m_GuildKickPopup = popup.GetComponent<GuildKickPopup>();
					m_GuildKickPopup.Init();
				}

				m_GuildKickPopup.Show();
			}

			break;

		case POPUPNAME_E.GoldenIslandReadyPopup:
			{
				if(m_GoldenIslandReadyPopup == null)
				{
					// Path example: ms_PopupRoot + "GoldenIslandReadyPopup".
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					m_GoldenIslandReadyPopup = popup.GetComponent<GoldenIslandReadyPopup>();
					m_GoldenIslandReadyPopup.Init();
				}

				m_GoldenIslandReadyPopup.Show();
			}

			break;

		case POPUPNAME_E.LegendEquipCashMakeAskPopup:
			{
				if(m_LegendEquipCashMakeAskPopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					m_LegendEquipCashMakeAskPopup = popup.GetComponent<LegendEquipCashMakeAskPopup>();
					m_LegendEquipCashMakeAskPopup.Init();
				}

				m_LegendEquipCashMakeAskPopup.Show();
			}

			break;

		case POPUPNAME_E.LegendEquipInvenPopup:
			{
				if(m_LegendEquipInvenPopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					m_LegendEquipInvenPopup = popup.GetComponent<LegendEquipInvenPopup>();
					m_LegendEquipInvenPopup.Init();
				}

				m_LegendEquipInvenPopup.Show();
			}

			break;

		case POPUPNAME_E.LegendEquipChangePopup:
			{
				if(m_LegendEquipChangePopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					m_LegendEquipChangePopup = popup.GetComponent<LegendEquipChangePopup>();
					m_LegendEquipChangePopup.Init();
				}

				m_LegendEquipChangePopup.Show();
			}

			break;

		case POPUPNAME_E.GoldenIslandBeforeRankingPopup:
			{
				if(m_GoldenIslandBeforeRankingPopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					m_GoldenIslandBeforeRankingPopup = popup.GetComponent<GoldenIslandBeforeRankingPopup>();
					m_GoldenIslandBeforeRankingPopup.Init();
				}

				m_GoldenIslandBeforeRankingPopup.Show();
			}

			break;

		case POPUPNAME_E.GoldenIslandLeagueRewardInfoPopup:
			{
				if(m_GoldenIslandLeagueRewardInfoPopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					m_GoldenIslandLeagueRewardInfoPopup = popup.GetComponent<GoldenIslandLeagueRewardInfoPopup>();
					m_GoldenIslandLeagueRewardInfoPopup.Init();
				}

				m_GoldenIslandLeagueRewardInfoPopup.Show();
			}

			break;

		case POPUPNAME_E.LegendEquipReinforcePopup:
			{
				if(m_LegendEquipReinforcePopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					m_LegendEquipReinforcePopup = popup.GetComponent<LegendEquipReinforcePopup>();
					m_LegendEquipReinforcePopup.Init();
				}

				m_LegendEquipReinforcePopup.Show();
			}

			break;

		case POPUPNAME_E.SoulStoneSellPopup:
			{
				if(m_SoulStoneSellPopup == null)
				{
					// SoulStoneSellPopup is grid-hosted, so it takes part in the history list and
					// the dim background like the other soul stone popups.
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					m_SoulStoneSellPopup = popup.GetComponent<SoulStoneSellPopup>();
					m_SoulStoneSellPopup.Init();
				}

				m_SoulStoneSellPopup.Show();
			}

			break;

		case POPUPNAME_E.TutorialEndPopup:
			{
				if(m_TutorialEndPopup == null)
				{
					// Even though it belongs to the tutorial, TutorialEndPopup sits in the grid
					// and is recorded in history, unlike TutorialRewardPopup below.
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					m_TutorialEndPopup = popup.GetComponent<TutorialEndPopup>();
					m_TutorialEndPopup.Init();
				}

				m_TutorialEndPopup.Show();
			}

			break;

		case POPUPNAME_E.SelectHeroSummonPopup:
			{
				if(m_SelectHeroSummonPopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					m_SelectHeroSummonPopup = popup.GetComponent<SelectHeroSummonPopup>();
					m_SelectHeroSummonPopup.Init();
				}

				m_SelectHeroSummonPopup.Show();
			}

			break;

		case POPUPNAME_E.AdventureCrownRewardPopup:
			{
				if(m_AdventureCrownRewardPopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					m_AdventureCrownRewardPopup = popup.GetComponent<AdventureCrownRewardPopup>();
					m_AdventureCrownRewardPopup.Init();
				}

				m_AdventureCrownRewardPopup.Show();
			}

			break;

		case POPUPNAME_E.ActCrownRewardPopup:
			{
				if(m_ActCrownRewardPopup == null)
				{
					var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
					var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
					popup.transform.SetParent(mt_PopupGrid);

					m_ActCrownRewardPopup = popup.GetComponent<ActCrownRewardPopup>();
					m_ActCrownRewardPopup.Init();
				}

				m_ActCrownRewardPopup.Show();
			}

			break;

		case POPUPNAME_E.TutorialRewardPopup:
			{
				if(m_TutorialRewardPopup == null)
				{
					// Looked up under TutorialTouchCanvas instead of Canvas; that child is
					// dereferenced without a check, so it must exist under EpicTales.s_Instance.
					var root = EpicTales.s_Instance.gameObject.transform.FindChild("TutorialTouchCanvas").FindChild("TutorialRewardPopup");
					if(root == null)
					{
						var obj = BundleResources.Load(ms_PopupRoot + PopupKind.ToString()) as GameObject;
						var popup = (GameObject)Instantiate(obj, mv3_UICreatePos, Quaternion.identity);
						// Naming it "TutorialRewardPopup" lets the lookup above adopt this
						// instance on a later call.
						popup.name = "TutorialRewardPopup";
                        popup.transform.SetParent(EpicTales.s_Instance.gameObject.transform.FindChild("TutorialTouchCanvas"));
						// SetSiblingIndex(0) makes it the first child, so UGUI draws it beneath
						// the later children of TutorialTouchCanvas.
						popup.transform.SetSiblingIndex(0);
						m_TutorialRewardPopup = popup.GetComponent<TutorialRewardPopup>();
						m_TutorialRewardPopup.Init();
					}
					else
					{
						// An adopted TutorialRewardPopup is shown without Init, as with the
						// Canvas-hosted popups.
						m_TutorialRewardPopup = root.GetComponent<TutorialRewardPopup>();
					}
				}

				m_TutorialRewardPopup.Show();
			}

			break;
			
		}

		// Set on every call that passes the NONE check, including kinds hosted under Canvas,
		// TutorialTouchCanvas or the scene root, so it always names the grid rather than the
		// popup's actual parent.
		currentShowingCanvas = mt_PopupGrid.gameObject;
	}
}
