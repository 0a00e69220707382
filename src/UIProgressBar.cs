using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A filled bar: Value fills mi_Bar from 0 to 1, AddValue fills the second bar behind it that shows
/// a pending gain, and CntValue is the text shown on the bar. Bars without the second bar or the
/// text leave those fields empty.
/// </summary>
public class UIProgressBar : MonoBehaviour
{
	public Image mi_Bar;
	public Image mi_AddBar;
	public Text mt_Count;

	float mf_Value;
	float mf_AddValue;

	public float Value
	{
		get { return mf_Value; }
		set
		{
			mf_Value = Mathf.Clamp01(value);
			mi_Bar.fillAmount = mf_Value;
		}
	}

	public float AddValue
	{
		get { return mf_AddValue; }
		set
		{
			mf_AddValue = Mathf.Clamp01(value);
			if (mi_AddBar != null)
				mi_AddBar.fillAmount = mf_AddValue;
		}
	}

	public string CntValue
	{
		get { return mt_Count != null ? mt_Count.text : string.Empty; }
		set
		{
			if (mt_Count != null)
				mt_Count.text = value;
		}
	}
}
