/*
 * Draws a number as a row of Image components, one per character, each given a sprite from one of
 * EpicTales' sprite font lists chosen by m_Kind. Every public method first hides the whole pool
 * with OffSpriteList and grows spriteList with new child Images when the text is longer than the
 * pool. It then fills slots left to right, starting from the most significant digit. Slots beyond
 * the current text stay inactive, so the pool only grows. Passing bStage switches m_Kind to
 * StageNum for this call and every later one.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class AutoMakeSpriteNumber : MonoBehaviour {

	public ImageFontKind_E m_Kind;
	
	/// <summary>
	/// Slot 0 holds the leftmost character. While drawn, each active slot's GameObject is named
	/// after its place value (100, 10, 1), and OffSpriteList resets the name to empty.
	/// </summary>
	public List<Image> spriteList = new List<Image>();

	public void SetSpriteNumber(int num, bool bStage = false)
	{
		OffSpriteList();
		int calcValue = num;
		string numString = num.ToString();

		if(bStage)
		{
			m_Kind = ImageFontKind_E.StageNum;
		}

		// One slot is added for each step where i is at or above the old count, so the pool is
		// long enough before each slot is filled. For example, with a pool of 1 and the text 347,
		// the steps for i = 2 and i = 1 add slots 1 and 2.
		if(spriteList.Count < numString.Length)
		{
			int listCount = spriteList.Count;
			for(int i=numString.Length-1; i>=0; i--)
			{
				int x = (int)Mathf.Pow(10, i);
				int imgIndex = 0;

				//데이터 세팅을 뒤에서부터 하기 때문에 넣어줄 인덱스값을 밖에서 찾아줌
				int setIndex = numString.Length - 1 - i;
				
				if(listCount <= i)
				{
					GameObject newObj = new GameObject();
					Image newImg = newObj.AddComponent<Image>();
					newObj.transform.SetParent(transform);
					newObj.transform.localScale = Vector3.one;
					newObj.transform.localPosition = Vector3.one;
					spriteList.Add(newImg);
				}
				spriteList[setIndex].gameObject.SetActive(true);
				spriteList[setIndex].gameObject.name = x.ToString();
				if(i != 0)
				{
					// Digits are peeled off from the top place. With 347, i = 2 takes 347/100 = 3
					// and leaves 47, i = 1 takes 4 and leaves 7, and i = 0 draws the remaining 7.
					imgIndex = calcValue / x;
					calcValue -= ( x * imgIndex );

					SetSprite(setIndex, imgIndex);
				}
				else
				{
					SetSprite(setIndex, calcValue);
				}
			}
		}
		else
		{
			for(int i=numString.Length-1; i>=0; i--)
			{
				int x = (int)Mathf.Pow(10, i);
				int imgIndex = 0;

				//데이터 세팅을 뒤에서부터 하기 때문에 넣어줄 인덱스값을 밖에서 찾아줌
				int setIndex = numString.Length - 1 - i;
				
				spriteList[setIndex].gameObject.SetActive(true);
				spriteList[setIndex].gameObject.name = x.ToString();
				if(i != 0)
				{
					imgIndex = calcValue / x;
					calcValue -= ( x * imgIndex );
					SetSprite(setIndex, imgIndex);
				}
				else
				{
					SetSprite(setIndex, calcValue);
				}
			}
		}
	}
	
	/// <summary>
	/// Gives the same layout as SetSpriteNumber, for long values. The place value is built by
	/// repeated integer multiplication, which stays exact for all 19 digits a long can have, unlike
	/// a float power.
	/// </summary>
	public void SetSpriteLong(long num, bool bStage = false)
	{
        OffSpriteList();
        long calcValue = num;
        string numString = num.ToString();

        if (bStage)
        {
            m_Kind = ImageFontKind_E.StageNum;
        }

        if (spriteList.Count < numString.Length)
        {
            int listCount = spriteList.Count;
            for (int i = numString.Length - 1; i >= 0; i--)
            {
                long x = 1;
                for (int j = 0; j < i; j++ )
                {
                    x = x * 10;
                }
                long imgIndex = 0;

                //데이터 세팅을 뒤에서부터 하기 때문에 넣어줄 인덱스값을 밖에서 찾아줌
                int setIndex = numString.Length - 1 - i;
                
                if (listCount <= i)
                {
                    GameObject newObj = new GameObject();
                    Image newImg = newObj.AddComponent<Image>();
                    newObj.transform.SetParent(transform);
                    newObj.transform.localScale = Vector3.one;
                    newObj.transform.localPosition = Vector3.one;
                    spriteList.Add(newImg);
                }
                spriteList[setIndex].gameObject.SetActive(true);
                spriteList[setIndex].gameObject.name = x.ToString();
                if (i != 0)
                {
                    imgIndex = calcValue / x;
                    calcValue -= (x * imgIndex);

                    SetSprite(setIndex, (int)imgIndex);
                }
                else
                {
                    // The remainder here is a single digit, 0 to 9, so the cast to int keeps its
                    // value.
                    SetSprite(setIndex, (int)calcValue);
                }
            }
        }
        else
        {
            for (int i = numString.Length - 1; i >= 0; i--)
            {
                long x = 1;
                for (int j = 0; j < i; j++)
                {
                    x = x * 10;
                }
                long imgIndex = 0;

                //데이터 세팅을 뒤에서부터 하기 때문에 넣어줄 인덱스값을 밖에서 찾아줌
                int setIndex = numString.Length - 1 - i;

                spriteList[setIndex].gameObject.SetActive(true);
                spriteList[setIndex].gameObject.name = x.ToString();
                if (i != 0)
                {
                    imgIndex = calcValue / x;
                    calcValue -= (x * imgIndex);
                    SetSprite(setIndex, (int)imgIndex);
                }
                else
                {
                    SetSprite(setIndex, (int)calcValue);
                }
            }
        }
	}

	/// <summary>
	/// Draws num1, a plus sign, then num2. numValue is num1's digit count and also the sign's slot
	/// index. posValue counts the digits left in the number being drawn, giving the place value
	/// 10^(posValue-1). For example, with 12 and 34, slots 0 and 1 draw 1 and 2, slot 2 gets the
	/// sign, and slots 3 and 4 draw 3 and 4.
	/// </summary>
	public void SetSpriteNumber(int num1, int num2, bool bStage = false)
	{
		OffSpriteList();
		int calcValue = num1;
		string numString = num1.ToString() + "+" + num2.ToString();
		int numValue = num1.ToString().Length;

		if(bStage)
		{
			m_Kind = ImageFontKind_E.StageNum;
		}


		if(spriteList.Count < numString.Length)
		{
			int listCount = spriteList.Count;
			int posValue = 0;
			posValue = numValue;
			for(int i=numString.Length-1; i>=0; i--)
			{
				int x = (int)Mathf.Pow(10, posValue-1);
				int imgIndex = 0;

				//데이터 세팅을 뒤에서부터 하기 때문에 넣어줄 인덱스값을 밖에서 찾아줌
				int setIndex = numString.Length - 1 - i;

				if(listCount <= i)
				{
					GameObject newObj = new GameObject();
					Image newImg = newObj.AddComponent<Image>();
					newObj.transform.SetParent(transform);
					newObj.transform.localScale = Vector3.one;
					newObj.transform.localPosition = Vector3.one;
					spriteList.Add(newImg);
				}
				spriteList[setIndex].gameObject.SetActive(true);
				spriteList[setIndex].gameObject.name = x.ToString();
				// At the sign slot, calcValue switches to num2 and posValue becomes num2's digit
				// count: the text length minus num1's digits minus one for the sign.
				if(setIndex == numValue)
				{
					calcValue = num2;
					posValue = numString.Length - numValue - 1;
					SetSignSprite(setIndex);
				}
				else if(i != 0)
				{
					imgIndex = calcValue / x;
					calcValue -= ( x * imgIndex );
					posValue = posValue - 1;
					SetSprite(setIndex, imgIndex);
				}
				else
				{
					SetSprite(setIndex, calcValue);
				}
			}
		}
		else
		{
			int posValue = 0;
			posValue = numValue;
			for(int i=numString.Length-1; i>=0; i--)
			{
				int x = (int)Mathf.Pow(10, posValue-1);
				int imgIndex = 0;
				
				//데이터 세팅을 뒤에서부터 하기 때문에 넣어줄 인덱스값을 밖에서 찾아줌
				int setIndex = numString.Length - 1 - i;
				
				spriteList[setIndex].gameObject.SetActive(true);
				spriteList[setIndex].gameObject.name = x.ToString();
				if(setIndex == numValue)
				{
					calcValue = num2;
					posValue = numString.Length - numValue - 1;
					SetSignSprite(setIndex);
				}
				else if(i != 0)
				{
					imgIndex = calcValue / x;
					calcValue -= ( x * imgIndex );
					posValue = posValue - 1;
					SetSprite(setIndex, imgIndex);
				}
				else
				{
					SetSprite(setIndex, calcValue);
				}
			}
		}
	}

	/// <summary>
	/// Pads with leading zeros up to length, which is raised to the digit count when the number is
	/// longer. Length 2 with 7 draws 07, while 123 draws all three digits. AdventureStageCell uses
	/// this method for two-digit stage numbers.
	/// </summary>
	public void SetSpriteNumberEmptyInputZero(int length, int num, bool bStage = false)
	{
		OffSpriteList();
		int calcValue = num;
		string numString = num.ToString();
		
		if(length < numString.Length)
		{
			length = numString.Length;
		}
		
		if(bStage)
		{
			m_Kind = ImageFontKind_E.StageNum;
		}
		
		
		if(spriteList.Count < length)
		{
			int listCount = spriteList.Count;
			for(int i=length-1; i>=0; i--)
			{
				int x = (int)Mathf.Pow(10, i);
				int imgIndex = 0;
				
				//데이터 세팅을 뒤에서부터 하기 때문에 넣어줄 인덱스값을 밖에서 찾아줌
				int setIndex = length - 1 - i;
				
				if(listCount <= i)
				{
					GameObject newObj = new GameObject();
					Image newImg = newObj.AddComponent<Image>();
					newObj.transform.SetParent(transform);
					newObj.transform.localScale = Vector3.one;
					newObj.transform.localPosition = Vector3.one;
					spriteList.Add(newImg);
				}
				spriteList[setIndex].gameObject.SetActive(true);
				spriteList[setIndex].gameObject.name = x.ToString();

				if(i != 0)
				{
					imgIndex = calcValue / x;
					calcValue -= ( x * imgIndex );
					SetSprite(setIndex, imgIndex);
				}
				else
				{
					SetSprite(setIndex, calcValue);
				}
			}
		}
		else
		{
			for(int i=length-1; i>=0; i--)
			{
				int x = (int)Mathf.Pow(10, i);
				int imgIndex = 0;
				
				//데이터 세팅을 뒤에서부터 하기 때문에 넣어줄 인덱스값을 밖에서 찾아줌
				int setIndex = length - 1 - i;
				
				spriteList[setIndex].gameObject.SetActive(true);
				spriteList[setIndex].gameObject.name = x.ToString();

				if(i != 0)
				{
					imgIndex = calcValue / x;
					calcValue -= ( x * imgIndex );
					SetSprite(setIndex, imgIndex);
				}
				else
				{
					SetSprite(setIndex, calcValue);
				}
			}
		}
	}
	
	/// <summary>
	/// Indexes the font list for m_Kind by digit, so each list needs sprites for 0 to 9. A kind not
	/// handled here leaves the slot's sprite unchanged.
	/// </summary>
	void SetSprite(int idx, int num)
	{
		switch(m_Kind)
		{
		case ImageFontKind_E.StageNum:
			spriteList[idx].sprite = EpicTales.s_Instance.mlst_StageFont[num];
			break;
		case ImageFontKind_E.NormalNum:
			spriteList[idx].sprite = EpicTales.s_Instance.mlst_Font[num];
			break;
		case ImageFontKind_E.BigNum:
			spriteList[idx].sprite = EpicTales.s_Instance.mlst_BigFont[num];
			break;
        case ImageFontKind_E.MulPointNum:
			spriteList[idx].sprite = EpicTales.s_Instance.mlst_MulPointFont[num];
            break;
		}
	}

	/// <summary>
	/// The plus sign always uses entry 10 of the big font list, whatever m_Kind is.
	/// </summary>
	void SetSignSprite(int idx)
	{
		spriteList[idx].sprite = EpicTales.s_Instance.mlst_BigFont[10];
	}

	/// <summary>
	/// Hides every slot and clears its name. Every drawing method starts here, so no digits from a
	/// longer earlier number stay visible.
	/// </summary>
	public void OffSpriteList()
	{
		for(int i=0; i<spriteList.Count; i++)
		{
			spriteList[i].gameObject.SetActive(false);
			spriteList[i].gameObject.name = string.Empty;
		}
	}
}
