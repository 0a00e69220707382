/// <summary>
/// StageElement.BattleType: 0 is a normal (boss) stage and 1 an elite (mid-boss) one, as
/// AutoBattleRewardPopup counts them; 2 and up are the crown stages.
/// </summary>
public enum eStageBattleType
{
    BossBattle = 0,
    MidBossBattle = 1,
    TailBossBattle = 2,
}
