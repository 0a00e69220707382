/*
 * Plain data holder for an arena opponent's summary, with a fixed six-slot hero index array.
 */
using UnityEngine;

public class ArenaPartnerInfo
{
    public int portraitIdx = 0;
    public int lordLv = 0;
    public int battlePower = 0;
    public int ranking = 0;
    public string partnerName;

    public int[] herosIdx = new int[6];

}
