using UnityEngine;

/// <summary>
/// The account change box OptionPopup opens for a guest account; OptionPopup shows and hides it.
/// The guest signs in with another account and the lord moves to it (NetworkMgr.SwitchAccount);
/// once moved, the box closes and the options show the new account. A failed sign-in or move
/// leaves the box open.
/// </summary>
public class ChangeLoginPopup : MonoBehaviour
{
	// type : LanberexService.AuthType (Google, Facebook)
	public void ClickChangeLogin(int type)
	{
		LanberexService.SignIn((LanberexService.AuthType)type, (bool success) =>
		{
			if (success)
			{
				NetworkMgr.Instance.StartCoroutine(NetworkMgr.Instance.SwitchAccount((sbyte returnCode) =>
				{
					if (returnCode == (sbyte)ErrorCode.Ok)
					{
						UIManager.s_Instance.m_OptionPopup.ClickModalBtn();
						UIManager.s_Instance.m_OptionPopup.SettingPopup();
					}
				}));
			}
		});
	}
}
