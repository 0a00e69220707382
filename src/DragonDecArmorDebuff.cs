/*
 * A stacking armor debuff. CastToBuff reuses an instance already on the target and raises its
 * stack count, or else creates one and registers it with the target and its BuffMgr. CalcArmor
 * scales the attack by 0.7 per stack and returns it as a negative value.
 */
using UnityEngine;

[System.Serializable]
class DragonDecArmorDebuff : VFXBuffAttribute, iArmorCalculate
{

    /// <summary>
    /// Stack count. It starts at 1 and grows by one each time the debuff is cast on a target that
    /// already carries it.
    /// </summary>
    private int count;
    public DragonDecArmorDebuff(ProtoSkill _skill, CharObj _caster, CharObj _effectedTarget)
        : base(_skill, _caster, _effectedTarget)
    {
        VFXPath = "Buff/Fx_Buff_DamageDown";
        liveVfxBone = _effectedTarget.headBone;
        lifeTime = -1;
        count = 1;
        isShowOnWorldPos = true;
        isNeedRotation = false;
        isDebuff = true;
    }

    public static DragonDecArmorDebuff CastToBuff(ProtoSkill SkillBtn, CharObj Caster, CharObj effectedChar)
    {
        // Only the first matching instance is reused, so repeat casts add stacks instead of new
        // list entries.
        for (int i = 0; i < effectedChar.buffAttrList.Count; i++)
        {
            if (effectedChar.buffAttrList[i] is DragonDecArmorDebuff)
            {
                DragonDecArmorDebuff NowBuff = effectedChar.buffAttrList[i] as DragonDecArmorDebuff;
                NowBuff.OnDrawBuff();
                NowBuff.count++;
                return NowBuff;
            }
        }

        DragonDecArmorDebuff newBuff = new DragonDecArmorDebuff(SkillBtn, Caster, effectedChar);

        if (newBuff != null)
        {
            newBuff.OnDrawBuff();
            effectedChar.AddBuffAttr(newBuff);
            //給戰鬥中的BuffPanel使用
            BuffMgr Bm = effectedChar.myBuff;
            if (Bm != null)
            {
                //加入BuffList中
                Bm.InjectNewBuff((iArmorCalculate)newBuff, newBuff.isDebuff);
            }
            return newBuff;
        }
        return null;
    }

    //本次計算後或攻擊受擊目標護甲的負面影響
    public float CalcArmor(CharObj hitTarget, float attack)
    {
        float val = attack;
        // For example, attack 100 with count 2 gives 100 × 0.7 × 0.7 = 49.
        for (int i = 0; i < count; i++)
        {
            val *= 0.7f;
        }

        // The result is never positive, whatever the sign of attack, so 49 is returned as -49.
        val = -Mathf.Abs((float)val);

        //回傳傷害值
        return val;
    }

    public int BuffIndex
    {
        get
        {
            return 0;
        }
    }
}
