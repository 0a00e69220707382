/*
 * Integer object-type ids: player 0, monster 1, MAX counts them.
 */
using UnityEngine;

public class OBJTYPE
{
    public const int PLAYER = 0;
    public const int MONSTER = OBJTYPE.PLAYER + 1;
    public const int MAX = OBJTYPE.MONSTER + 1;
}
