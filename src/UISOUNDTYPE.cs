/*
 * Defines three integer constants with the values 0, 1 and 2.
 */
using UnityEngine;

public class UISOUNDTYPE 
{
	public const int POPUP = 0;
	public const int SCENE = 1;
	public const int PLAY = 2;
}
