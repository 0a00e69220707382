#region using

using System.Collections.Generic;
using Locus.NetMessage;

#endregion


/// <summary>
/// Adventure stage progress keyed by stage.
/// </summary>
public class DicAdventure
{
    public DicAdventure() { stageInfo = new Dictionary<int, SvrAdventure>(); }

    // 스테이지 정보
    [LidParam]
    public virtual Dictionary<int, SvrAdventure> stageInfo { get; set; }
}
