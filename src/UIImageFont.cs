/*
 * Shows a number string as digit sprites. Strings that do not parse as an int are ignored;
 * otherwise every image slot is hidden, then slots are filled from the last digit backward, with
 * the sprite list chosen by the font kind.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIImageFont : MonoBehaviour
{
	public ImageFontKind_E m_Kind;
	public Image[] mi_Fonts;

	public void SetText(string Num)
	{
		int num;
		// A rejected string returns before anything is hidden, leaving the previous digits on
		// screen.
		if (!int.TryParse(Num, out num)) 
			return;

		for(int i = 0; i < mi_Fonts.Length; ++i)
		{
			mi_Fonts[i].gameObject.SetActive(false);
		}

		// Slot 0 gets the last digit, e.g. "305" puts 5 in slot 0, 0 in slot 1 and 3 in slot 2.
		for (int i = Num.Length - 1; i >= 0; --i)
		{
			int value = int.Parse(Num[i].ToString());

			// The string must not be longer than mi_Fonts, or this index runs past the array.
			mi_Fonts[Num.Length - 1 - i].gameObject.SetActive(true);

			switch (m_Kind)
			{
				case ImageFontKind_E.NormalNum :
					mi_Fonts[Num.Length - 1 - i].sprite = EpicTales.s_Instance.mlst_Font[value];
					break;
				case ImageFontKind_E.StageNum :
					mi_Fonts[Num.Length - 1 - i].sprite = EpicTales.s_Instance.mlst_StageFont[value];
					break;
				case ImageFontKind_E.BigNum :
					mi_Fonts[Num.Length - 1 - i].sprite = EpicTales.s_Instance.mlst_BigFont[value];
					break;
			}
		}
	}
}
/// <summary>
/// 메뉴 및 팝업
/// </summary>
public class PopupInfo
{
	public MENUNAME_E m_TargetMenu;
	public POPUPNAME_E m_PopupName;
}
