/*
 * Unity component with empty Start and Update, so it has no behaviour.
 */
using UnityEngine;

public class UserInfoIconMenu : MonoBehaviour {
	
	void Start ()
	{
		
	}
	
	void Update ()
	{
		
	}
}
