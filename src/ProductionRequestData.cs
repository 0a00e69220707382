/*
 * Plain data holder with no logic: public fields for a production number, two item names with
 * current and maximum counts, retry counts and a gem number.
 */
using UnityEngine;

public class ProductionRequestData : MonoBehaviour 
{
    public int productionNum;

    public string collectItem1Name;
    public string collectItem2Name;

    public int currentCollectItem1Num;
    public int currentCollectItem2Num;

    public int maxCollectItem1Num;
    public int maxCollectItem2Num;

    public int maxRetryNum;
    public int currentRetryNum;

    public int gemComplateNum;
}
