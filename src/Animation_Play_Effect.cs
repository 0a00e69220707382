using UnityEngine;

/// <summary>
/// Plays a UI effect. The hero-get effect carries the character it shows (HeroGetEff reads
/// m_BaseObj, m_GetType and mi_Vnum when it is enabled) and, when it is closed, calls back the
/// object that opened it. A divided effect shows one of its parts, chosen by
/// SetShowEffDivisionIndex.
/// </summary>
public class Animation_Play_Effect : MonoBehaviour
{
	public GameObject[] mg_DivisionEff;

	[HideInInspector] public BaseObj m_BaseObj;
	[HideInInspector] public CharacterGetType_E m_GetType;
	[HideInInspector] public int mi_Vnum;

	GameObject mg_CallBackObj;
	string ms_CallBackMethod;

	public void SetShowEffDivisionIndex(int index)
	{
		for (int i = 0; i < mg_DivisionEff.Length; i++)
		{
			mg_DivisionEff[i].SetActive(i == index);
		}
	}

	public void SetCallBack(GameObject callBackObj, string callBackMethod)
	{
		mg_CallBackObj = callBackObj;
		ms_CallBackMethod = callBackMethod;
	}

	void OnDestroy()
	{
		if (mg_CallBackObj != null)
		{
			mg_CallBackObj.SendMessage(ms_CallBackMethod, SendMessageOptions.DontRequireReceiver);
		}
	}
}
