/*
 * Holds one error code that stays -1 until assigned.
 */
using UnityEngine;

public class ResultCodeReceiver
{
	public int errorCode = -1;

	public ResultCodeReceiver() { }
}
