/*
 * Holds a public button type field, and its Click method has an empty body.
 */
using UnityEngine;

public class UserInfoSubMenuBtn : MonoBehaviour 
{
	public UserInfoSubMenuState_E m_BtnType;
	
	public void Click()
	{

	}
}
