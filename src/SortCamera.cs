/*
 * Comparer that orders cameras by depth, highest first, and treats equal depths as equal; for
 * example, depth 2 sorts before depth 1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SortCamera : IComparer <Camera>
{
	public int Compare(Camera x, Camera y)
	{
		int xValue = 0;
		int yValue = 0;

		if( x.depth > y.depth )
		{
			xValue++;
		}
		else if( x.depth < y.depth )
		{
			yValue++;
		}

		if( xValue > yValue )
		{
			return -1;
		}
		else if( xValue < yValue )
		{
			return 1;
		}
		else
		{
			return 0;
		}
	}
}
