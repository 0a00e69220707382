/*
 * Shows one tutorial touch target at a time. SetTouchBtn hides every entry in both lists and shows
 * the chosen one from touchList or touchGuideList. For some guide targets it also places a hint
 * text or moves the target onto a live UI cell, then activates the manager. That target's
 * TutorialTouchInfo.Click later hides the manager again.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialTouchMgr : MonoBehaviour
{
	public TutorialTouchInfo[] touchList;

	public TutorialTouchInfo[] touchGuideList;

	public GameObject touchBg;

	public Text msgInfo;

	public TutorialTouchMgr()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void SetTouchBtn(int idx, bool bGuide = false)
	{
		// Set here and cleared by TutorialTouchInfo.Click.
		EpicTales.s_Instance.isTutorial = true;
		for (int i = 0; i < (int)this.touchList.Length; i++)
		{
			this.touchList[i].gameObject.SetActive(false);
		}
		for (int j = 0; j < (int)this.touchGuideList.Length; j++)
		{
			this.touchGuideList[j].gameObject.SetActive(false);
		}
		this.touchBg.SetActive(true);
		this.msgInfo.gameObject.SetActive(false);
		if (!bGuide)
		{
			this.touchList[idx].gameObject.SetActive(true);
		}
		else
		{
			this.touchGuideList[idx].gameObject.SetActive(true);
			// Guide 14 shows string 6141 formatted with 10, at the target's x and y 36. Guides 33
			// to 37 format it with 3 and place it 80 above the target.
			if (idx == 14)
			{
				this.msgInfo.transform.localPosition = new Vector3(this.touchGuideList[idx].transform.localPosition.x, 36f, this.touchGuideList[idx].transform.localPosition.z);
				this.msgInfo.text = string.Format(Translation.GetStr(6141), 10);
				this.msgInfo.gameObject.SetActive(true);
			}
			else if (idx == 33 || idx == 34 || idx == 35 || idx == 36 || idx == 37)
			{
				this.msgInfo.transform.localPosition = new Vector3(this.touchGuideList[idx].transform.localPosition.x, this.touchGuideList[idx].transform.localPosition.y + 80f, this.touchGuideList[idx].transform.localPosition.z);
				this.msgInfo.text = string.Format(Translation.GetStr(6141), 3);
				this.msgInfo.gameObject.SetActive(true);
			}
			else if (idx == 13)
			{
				// Moves guide 13 onto the exchange cell holding Vnum 60360. If no cell matches,
				// the target keeps its position.
				PortExchangeItemCell[] exchangeCells = UIManager.s_Instance.m_PortPopup.GetPortExchangePopup().m_ReuseableScroller.transform.FindChild("Grid").GetComponentsInChildren<PortExchangeItemCell>();
				for (int k = 0; k < (int)exchangeCells.Length; k++)
				{
					if (exchangeCells[k].GetProtoItem().Vnum == 60360)
					{
						this.touchGuideList[idx].transform.position = exchangeCells[k].transform.position;
						break;
					}
				}
			}
			else if (idx == 24 || idx == 25 || idx == 26)
			{
				FusionSoulStoneCell[] soulStoneCells = UIManager.s_Instance.m_FusionSoulStoneInvenPopup.m_ReuseableScroller.transform.FindChild("Grid").GetComponentsInChildren<FusionSoulStoneCell>();
				// Guides 24 to 26 map to soul stone cells 0 to 2 in hierarchy order. For example,
				// 25 maps to soulStoneCells[1].
				this.touchGuideList[idx].transform.position = soulStoneCells[idx - 24].transform.position;
			}
		}
		base.gameObject.SetActive(true);
	}
}
