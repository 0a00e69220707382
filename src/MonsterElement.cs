/*
 * Five separate StatData blocks, each created at construction, so none is null and all start at
 * zero.
 */
using System;

[Serializable]
public class MonsterElement
{
    public StatData monsterFrontFreeData = new StatData();
    public StatData monsterCenterData = new StatData();
    public StatData monsterRearData = new StatData();
    public StatData heroData = new StatData();
    public StatData heroStoryData = new StatData();
}
