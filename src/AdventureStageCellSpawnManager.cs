/*
 * Lays out the stage cells, connector lines and frontier marker for one act of the adventure map,
 * reusing pooled objects between acts. SettingCell first hides everything through AllOffObjList.
 * It then builds elite cells (acts from adventureMaxActNum up to twice that) or normal cells, each
 * positioned from the act's StageElement data. Both build paths then call SetConnectImage and
 * SetLastStageObjs, which read the cell positions just set, so cells must be placed first. The
 * connector pool and the two marker objects are shared by both cell kinds.
 */
using UnityEngine;
using System.Collections.Generic;

public class AdventureStageCellSpawnManager : MonoBehaviour {

	/// <summary>
	/// These pools grow on demand and never shrink. Cells past the current act's stage count stay
	/// inactive after AllOffObjList.
	/// </summary>
	public List<AdventureStageCell> stageCellList =  new List<AdventureStageCell>();
	public List<AdventureEliteStageCell> eliteStageCellList =  new List<AdventureEliteStageCell>();
	
	public GameObject lastStageImage;
	public GameObject lastStageFrame;
	public Transform cellGridTrans;
	public List<GameObject> connectImageList;
	/// <summary>
	/// Stage cells read sprites with these names through the adventure menu's stageCellManager.
	/// </summary>
	public Sprite normalStageSprite;
	public Sprite eliteStageSprite;
	public Sprite normalLockSprite;
	public Sprite eliteLockSprite;

	public Sprite starLowSprite;
	public Sprite starMiddleSprite;
	public Sprite starHighSprite;

	public Sprite lowFlagSprite;
	public Sprite middleFlagSprite;
	public Sprite highFlagSprite;
	public Sprite heroFlagSprite;

	public Sprite crownLowSprite;
	public Sprite crownMiddleSprite;
	public Sprite crownHighSprite;

	public AdventureStageCell stageCellObj;
	public AdventureEliteStageCell eliteStageCellObj;
	public GameObject connectCellObj;

	public void SettingCell(int currentActNum)
	{
		AllOffObjList();
		// The elite range runs from adventureMaxActNum up to but excluding twice that value. Acts
		// below it and acts at or above its end use normal cells. For example, with a max of 10,
		// acts 10 to 19 are elite.
		int eliteMaxActNum = UIManager.s_Instance.m_AdventureMenu.adventureMaxActNum * 2;
		if(currentActNum >= UIManager.s_Instance.m_AdventureMenu.adventureMaxActNum && currentActNum < eliteMaxActNum)
		{
			InitEliteSettingCell(currentActNum);
		}
		else
		{
			InitSettingCell(currentActNum);
		}


		//튜토리얼 처리
		if(currentActNum >= 1 && currentActNum <= 14)
		{
			// For acts 1 to 14 the tutorial id is the act number plus 24, so act 3 ends tutorial
			// 27. Acts 15 to 29 end tutorial 24. A tutorial is only ended when IsTutorial reports
			// it.
			if(EpicTales.IsTutorial(currentActNum+24))
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.coEndTutorial(currentActNum+24));
		}
		else if(currentActNum >= 15 && currentActNum <= 29)
		{
			if(EpicTales.IsTutorial(24))
				EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.coEndTutorial(24));
		}
	}


	/// <summary>
	/// Builds the normal cells for the act. When the pool is short it clones stageCellObj;
	/// otherwise it reactivates the pooled cell. Each cell is placed at the stage's
	/// cellPosX/cellPosY and receives ClearCount &gt; 0 as its cleared flag.
	/// </summary>
	void InitSettingCell(int currentActNum)
	{
		IntAdventureElementDic adventureElementDic = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic;
		List<int> adventureKeyList = UIManager.s_Instance.m_AdventureMenu.adventureKeyList;
		int vNum = adventureKeyList[currentActNum];
		List<StageElement> stageElement = adventureElementDic[vNum].stageElement;

		for(int i=0; i<stageElement.Count; i++)
		{
			if(stageCellList.Count <= i)
			{
				AdventureStageCell newStageCell = Instantiate(stageCellObj) as AdventureStageCell;
				// SetParent keeps the world transform by default, which changes local scale under
				// a scaled grid, so the scale is reset to one afterwards.
				newStageCell.transform.SetParent(cellGridTrans.transform);
				newStageCell.transform.localScale = Vector3.one;
				stageCellList.Add(newStageCell);
			}
			else
			{
				stageCellList[i].gameObject.SetActive(true);
			}
			stageCellList[i].transform.localPosition = new Vector3(stageElement[i].cellPosX, stageElement[i].cellPosY, 0f);

			if(stageElement[i].ClearCount > 0)
			{
				stageCellList[i].SettingCell(i, true, stageElement[i].ClearStar);
			}
			else
			{
				stageCellList[i].SettingCell(i, false, stageElement[i].ClearStar);
			}
		}

		//연결 이미지 세팅
		SetConnectImage(0);

		//최전방 표시
		SetLastStageObjs(0, currentActNum);
	}

	/// <summary>
	/// Follows the same pooling flow as InitSettingCell, but for eliteStageCellList. New and reused
	/// cells alike get a scale of one for acts in the elite range and 0.8 otherwise.
	/// </summary>
	void InitEliteSettingCell(int currentActNum)
	{
		IntAdventureElementDic adventureElementDic = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic;
		List<int> adventureKeyList = UIManager.s_Instance.m_AdventureMenu.adventureKeyList;
		int vNum = adventureKeyList[currentActNum];
		List<StageElement> stageElement = adventureElementDic[vNum].stageElement;

		for(int i=0; i<stageElement.Count; i++)
		{
			if(eliteStageCellList.Count <= i)
			{
				AdventureEliteStageCell newEliteStageCell = Instantiate(eliteStageCellObj) as AdventureEliteStageCell;
				newEliteStageCell.transform.SetParent(cellGridTrans.transform);

				if(currentActNum >= UIManager.s_Instance.m_AdventureMenu.adventureMaxActNum && currentActNum < UIManager.s_Instance.m_AdventureMenu.adventureMaxActNum * 2)
				{
					newEliteStageCell.transform.localScale = Vector3.one;
				}
				else
				{
					newEliteStageCell.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
				}
				eliteStageCellList.Add(newEliteStageCell);
			}
			else
			{
				if(currentActNum >= UIManager.s_Instance.m_AdventureMenu.adventureMaxActNum && currentActNum < UIManager.s_Instance.m_AdventureMenu.adventureMaxActNum * 2)
				{
					eliteStageCellList[i].transform.localScale = Vector3.one;
				}
				else
				{
					eliteStageCellList[i].transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
				}
				eliteStageCellList[i].gameObject.SetActive(true);
			}
			eliteStageCellList[i].transform.localPosition = new Vector3(stageElement[i].cellPosX, stageElement[i].cellPosY, 0f);

			if(stageElement[i].ClearCount > 0)
			{
				eliteStageCellList[i].SettingCell(i, true, stageElement[i].ClearStar);
			}
			else
			{
				eliteStageCellList[i].SettingCell(i, false, stageElement[i].ClearStar);
			}
		}


		//연결 이미지 세팅
		SetConnectImage(1);

		//최전방 표시
		SetLastStageObjs(1, currentActNum);
	}
	
	/// <summary>
	/// 오브젝트들 전부 끔
	/// </summary>
	void AllOffObjList()
	{
		// Hiding the cells also hides the frontier marker and frame, since SetLastStageObjs
		// parents those under a cell.
		for(int i=0; i<stageCellList.Count; i++)
		{
			stageCellList[i].gameObject.SetActive(false);
		}

		for(int i=0; i<eliteStageCellList.Count; i++)
		{
			eliteStageCellList[i].gameObject.SetActive(false);
		}

		for(int i=0; i<connectImageList.Count; i++)
		{
			connectImageList[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Type 0 links normal cells and type 1 links elite cells. Both loop over the stage count of
	/// the menu's currentActNum, and connector i joins cell i to cell i+1, so n stages use n-1
	/// connectors from the shared pool.
	/// </summary>
	void SetConnectImage(int type)
	{
		switch(type)
		{
		case 0:
			// Bounds the loop by the act's stage count, so only connectors between this act's
			// cells are drawn.
			for(int i=0; i<(EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[UIManager.s_Instance.m_AdventureMenu.adventureKeyList[UIManager.s_Instance.m_AdventureMenu.currentActNum]].stageElement.Count-1); i++)
			{
				Transform transFront = stageCellList[i].gameObject.transform;
				Transform transNext = stageCellList[i+1].gameObject.transform;

				if(connectImageList.Count <= i)
				{
					GameObject newConnectCell = Instantiate(connectCellObj) as GameObject;
					newConnectCell.transform.SetParent(cellGridTrans.transform);
					newConnectCell.transform.localScale = Vector3.one;
					connectImageList.Add(newConnectCell);
				}
				else
				{
					connectImageList[i].gameObject.SetActive(true);
				}

				// Each connector sits at the midpoint of its two cells and is turned toward the
				// next one. Acos of the normalized dot product with +x gives an unsigned angle of
				// 0 to 180 degrees; when the next cell is lower, the angle becomes 360 minus that.
				// For example, front (0,0) and next (10,-10) give 45 degrees, which becomes 315.
				connectImageList[i].transform.localPosition = (transFront.localPosition + transNext.localPosition) * 0.5f;
				Vector3 nextDir = transNext.localPosition - transFront.localPosition;
				Vector3 stdDir 	= new Vector3(transFront.localPosition.x+1, transFront.localPosition.y, 0) - transFront.localPosition;
				float angle = Mathf.Acos(Vector3.Dot(nextDir.normalized, stdDir.normalized));
				if(transNext.localPosition.y - transFront.localPosition.y < 0f)
					angle = (360f* Mathf.Deg2Rad) - angle;

				angle = angle * Mathf.Rad2Deg;
				connectImageList[i].transform.localRotation = Quaternion.Euler(0f, 0f, angle);
				// As the first sibling, the connector is drawn before the cells in the grid, and
				// so appears under them.
				connectImageList[i].transform.SetAsFirstSibling();
			}
			break;

		case 1:
			// Uses the same placement and rotation as case 0, applied to the elite cells.
			for(int i=0; i<(EpicTales.s_Instance.m_protoDataMgr.adventureElementDic[UIManager.s_Instance.m_AdventureMenu.adventureKeyList[UIManager.s_Instance.m_AdventureMenu.currentActNum]].stageElement.Count-1); i++)
			{
				Transform transFront = eliteStageCellList[i].gameObject.transform;
				Transform transNext = eliteStageCellList[i+1].gameObject.transform;
				
				if(connectImageList.Count <= i)
				{
					GameObject newConnectCell = Instantiate(connectCellObj) as GameObject;
					newConnectCell.transform.SetParent(cellGridTrans.transform);
					newConnectCell.transform.localScale = Vector3.one;
					connectImageList.Add(newConnectCell);
				}
				else
				{
					connectImageList[i].gameObject.SetActive(true);
				}
				
				connectImageList[i].transform.localPosition = (transFront.localPosition + transNext.localPosition) * 0.5f;
				Vector3 nextDir = transNext.localPosition - transFront.localPosition;
				Vector3 stdDir 	= new Vector3(transFront.localPosition.x+1, transFront.localPosition.y, 0) - transFront.localPosition;
				float angle = Mathf.Acos(Vector3.Dot(nextDir.normalized, stdDir.normalized));
				if(transNext.localPosition.y - transFront.localPosition.y < 0f)
					angle = (360f* Mathf.Deg2Rad) - angle;
				
				angle = angle * Mathf.Rad2Deg;
				connectImageList[i].transform.localRotation = Quaternion.Euler(0f, 0f, angle);
				connectImageList[i].transform.SetAsFirstSibling();
			}
			break;
		}
	}

	/// <summary>
	/// Marks the frontier: the first stage with ClearCount 0 whose status is NotOpen. The marker
	/// objects are reparented under that cell so they move with it. If no stage matches, they are
	/// hidden.
	/// </summary>
	void SetLastStageObjs(int type, int currentActNum)
	{
		IntAdventureElementDic adventureElementDic = EpicTales.s_Instance.m_protoDataMgr.adventureElementDic;
		List<int> adventureKeyList = UIManager.s_Instance.m_AdventureMenu.adventureKeyList;
		int vNum = adventureKeyList[currentActNum];
		List<StageElement> stageElement = adventureElementDic[vNum].stageElement;

		switch(type)
		{
		case 0:
			bool bSetData = false;
			for(int i=0; i<stageElement.Count; i++)
			{
				if(stageElement[i].ClearCount == 0)
				{
					if(EpicTales.s_Instance.GetAdventureClear(vNum, stageElement[i].StageNum) == eAdventureClear.NotOpen)
					{
						bSetData = true;
						lastStageImage.SetActive(true);
						lastStageFrame.SetActive(true);

						lastStageImage.transform.SetParent(stageCellList[i].transform);
						lastStageImage.transform.localPosition = new Vector3(0, 13, 0);
						// The image sits 13 units above the cell's center. It is moved to the last
						// sibling and then one step back, so it ends second-to-last among the
						// cell's children.
						lastStageImage.transform.SetAsLastSibling();
						lastStageImage.transform.SetSiblingIndex(lastStageImage.transform.GetSiblingIndex()-1);

						lastStageFrame.transform.SetParent(stageCellList[i].transform);
						lastStageFrame.transform.localPosition = Vector3.up;
						lastStageFrame.transform.localScale = Vector3.one;
						// As first child, the frame draws before the cell's other children.
						lastStageFrame.transform.SetAsFirstSibling();

						break;
					}
				}
			}

			if(!bSetData)
			{
				lastStageImage.gameObject.SetActive(false);
				lastStageFrame.gameObject.SetActive(false);
			}
			break;

		case 1:
			bool bSetData2 = false;

			// Elite acts never show the marker image, only the frame, scaled to 1.35.
			lastStageImage.SetActive(false);

			for(int i=0; i<stageElement.Count; i++)
			{
				if(stageElement[i].ClearCount == 0)
				{
					if(EpicTales.s_Instance.GetAdventureClear(vNum, stageElement[i].StageNum) == eAdventureClear.NotOpen)
					{
						bSetData2 = true;
						lastStageFrame.SetActive(true);
						lastStageFrame.transform.SetParent(eliteStageCellList[i].transform);
						lastStageFrame.transform.localPosition = Vector3.up;
						lastStageFrame.transform.localScale = new Vector3(1.35f, 1.35f, 1.35f);
						lastStageFrame.transform.SetAsFirstSibling();
						break;
					}
				}
			}
			if(!bSetData2)
			{
				lastStageFrame.gameObject.SetActive(false);
			}

			break;
		}
	}
}
