/// <summary>
/// 지속 대미지 한 건. The character keeps them in dotDamageList and clears the list when its buffs
/// are reset.
/// </summary>
[System.Serializable]
public class DotDamage
{
}
