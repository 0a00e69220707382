/// <summary>
/// A party-buff flag and a check that may rewrite effectStatus through ref.
/// </summary>
public interface iPartyBuffAttr
{
    bool isPartyBuff { get;}

    bool CompareAfterApply(ProtoSkill skill,CharObj attachedChar, ref float effectStatus);
}
