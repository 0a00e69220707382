/*
 * Orders ProtoServerList entries by ascending ServerOrder for both generic and non-generic sort
 * calls.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using Lidgren.Network;


public class SortServerOrder:IComparer, IComparer<ProtoServerList>
{
    public int Compare(System.Object x,System.Object y)
    {
        // The cast throws if either argument is another type.
        return Compare((ProtoServerList)x,(ProtoServerList)y);
    }
		
    public int Compare(ProtoServerList x ,ProtoServerList y)
    {
        return x.ServerOrder.CompareTo(y.ServerOrder);
    }
}
