/*
 * Displays one hero row in the training hero picker and forwards clicks to the detail popup.
 * OnVisible takes the row's TrainingHeroCellInfo, looks the hero up in mlst_BaseObj by its index,
 * and fills the icons, the training count and the selected mark. It then scans
 * trainingProductionDic and marks the hero as already placed when any slot holds its vnum.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrainingHeroCell : MonoBehaviour {

	public Image mi_HeroIcon;
	public Image mi_Frame;
	public Image mi_BattleType;
	public Text mt_training;
	public GameObject mg_Already;
	public GameObject mg_Select;
	public GameObject mg_LowerGrade;

	private TrainingHeroCellInfo visibleInfo;

	private BaseObj visibleObj;
	
	private int cellIdx;
	
	void OnVisible( TrainingHeroCellInfo recvObj )
	{
		visibleInfo = recvObj;
		// index is a position in mlst_BaseObj, not in the scroller.
		visibleObj = EpicTales.s_Instance.mlst_BaseObj[recvObj.index];

		cellIdx = recvObj.cellNo;

		mi_HeroIcon.sprite =  EpicTales.s_Instance.getHeroIcon(visibleObj.heroElement.heroIcon);
		mi_Frame.sprite = EpicTales.s_Instance.getHeroUpgradeFrameBG(visibleObj.m_iUpgrade);
		mi_BattleType.sprite = EpicTales.s_Instance.getHeroClassIcon(visibleObj.m_eHeroClass);
		mt_training.text = string.Format("{0}/{1}",visibleObj.m_iCurrentDoneTraininCount,visibleObj.m_iMaxTrainingCount);
		mg_Select.SetActive(recvObj.onSelect);
		mg_Already.SetActive(false);
		mg_LowerGrade.SetActive(false);

		ProductionTraining pt = null;
		// The dictionary is read with keys 0 to Count-1; the already-placed mark is skipped for a
		// selected cell and for entries where the vnum or HeroID is zero.
		for(int i =0;i<EpicTales.s_Instance.trainingProductionDic.Count;i++){
			pt = EpicTales.s_Instance.trainingProductionDic[i];
			if(pt == null){
				continue;
			}
			if(recvObj.onSelect){
				continue;
			}
			if(recvObj.vnum == 0 || pt.HeroID == 0){
				continue;
			}
			if(pt.HeroID == recvObj.vnum){
				mg_Already.SetActive(true);
			}
		}
	}


	public void Click()
	{
		// While the lower-grade mark is showing, a notice replaces the selection; otherwise cellNo
		// is passed on to OnSelectTrainingHero.
		if(this.mg_LowerGrade.activeSelf){
			UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
			
			UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(2117));
		}else{
			UIManager.s_Instance.m_TrainingShcoolPopup.detailPopup.OnSelectTrainingHero(visibleInfo.cellNo);
		}
	}
}
