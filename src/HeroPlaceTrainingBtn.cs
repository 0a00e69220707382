using UnityEngine;

/// <summary>
/// The training button of the hero place menu; its mark shows while the hero is in a training slot.
/// </summary>
public class HeroPlaceTrainingBtn : MonoBehaviour
{
	public GameObject mg_Training;

	public void SettingTrainingBtn(BaseObj bo)
	{
		bool bTraining = false;
		foreach (ProductionTraining training in EpicTales.s_Instance.trainingProductionDic.Values)
		{
			if (training.HeroID == bo.m_iVnum)
			{
				bTraining = true;
				break;
			}
		}
		mg_Training.SetActive(bTraining);
	}
}
