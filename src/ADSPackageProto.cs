/*
 * Serializable records for advertisement and package entries. Every string starts as string.Empty
 * and paramList as a new ParamData, so a fresh instance has no null member except the Texture2D
 * Img.
 */
using System;
using UnityEngine;

[Serializable]
public class ParamData
{
    public int link;
    public string product = string.Empty;
    public int type;
    public bool special; // true : 기획전
    public ParamData()
    {
    }
}

[Serializable]
public class ProtoADSList
{
    public int ADSNo;
    public string ADSUrl = string.Empty;
    public string ImgName = string.Empty;
    public string Desc = string.Empty;
    /// <summary>
    /// Created at construction, so paramList fields can be read without a null check.
    /// </summary>
    public ParamData paramList = new ParamData();
    public ProtoADSList() { }
}

[Serializable]
public class ProtoPackageList
{
    public Texture2D Img; // 뱅크로 불러온 텍스쳐

    public string Url = string.Empty;
    public string Desc = string.Empty;
    public string ImgName = string.Empty;
    public string EndTime = string.Empty;
    public int No;
    public int CntIdx;
    public int BuyCount;  // 구매 가능 횟수
    public int Trophy;
    public ProtoPackageList() { }
}
