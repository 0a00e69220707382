/*
 * Serializable record holding only a hero Vnum.
 */
using UnityEngine;

[System.Serializable]
public class ProtoProduction
{
    public int m_HeroVnum;
}
