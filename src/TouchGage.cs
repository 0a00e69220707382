/// <summary>
/// Runs one timed tap target: PlayGage shrinks magicCircle from full scale to zero over the given
/// time, switching the sprite to success once the scale is 0.25 or less and to fail at zero.
/// OnClick accepts one tap per InitGage; a tap while the scale is above 0 and at most 0.25 succeeds
/// and calls SkillWeaken on whichever touch manager instance exists. Any other tap fails, and both
/// outcomes stop the ring.
/// </summary>
public class TouchGage : UnityEngine.MonoBehaviour
{
	void Start()
	{
	}

	void Update()
	{
		if (bPlayGage == false)
		{
			return;
		}
		// Dividing by timeScale turns scaled delta into real seconds, so slow motion does not slow
		// the ring; with showTime 0.5 the success window is the final 0.125 real seconds.
		fActTime -= UnityEngine.Time.deltaTime / UnityEngine.Time.timeScale;
		magicCircle.transform.localScale = originRing * (fActTime / fShowTime);
		if (magicCircle.transform.localScale.x <= 0f)
		{
			magicImg.sprite = failSpr;
			bPlayGage = false;
			magicCircle.transform.localScale *= 0f;
		}
		else if (magicCircle.transform.localScale.x <= 0.25f)
		{
			magicImg.sprite = successSpr;
		}
	}

	public void InitGage()
	{
		bPlayGage = false;
		isClick = false;
		magicCircle.transform.localScale *= 0f;
		magicImg.sprite = normalSpr;
		gameObject.SetActive(true);
	}

	public void PlayGage(float showTime)
	{
		fShowTime = showTime;
		fActTime = showTime;
		bPlayGage = true;
	}

	public void OnClick()
	{
		if (isClick == true)
		{
			return;
		}

		isClick = true;

		if (magicCircle.transform.localScale.x <= 0.25f && magicCircle.transform.localScale.x > 0f)
		{
			magicImg.sprite = successSpr;
			bPlayGage = false;
			magicCircle.transform.localScale *= 0f;
			if (TouchGageMgr.s_Instance != null)
			{
				TouchGageMgr.s_Instance.SkillWeaken();
			}
			if (TouchTestMgr.s_Instance != null)
			{
				TouchTestMgr.s_Instance.SkillWeaken();
			}
		}
		else
		{
			magicImg.sprite = failSpr;
			bPlayGage = false;
			magicCircle.transform.localScale *= 0f;
		}
	}

	public UnityEngine.GameObject magicCircle;
	public UnityEngine.UI.Image magicImg;
	public UnityEngine.Sprite normalSpr;
	public UnityEngine.Sprite failSpr;
	public UnityEngine.Sprite successSpr;
	float fActTime;
	float fShowTime = 0.1f;
	bool bPlayGage = false;
	UnityEngine.Vector3 originRing = new UnityEngine.Vector3(1f, 1f, 1f);
	bool isClick;
}
