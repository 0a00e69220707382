/*
 * Builds a multi-line description of a soul stone. It shows the grade text, the name with its
 * reinforce level, the main option's final value, then each sub option whose ability type is
 * nonzero. Both Text fields are given the same growing string after every step.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoulStoneInfoPopup : MonoBehaviour 
{
    public Text mt_SoulStoneInfo;
    public Text mt_SoulStoneInfoReal;

    // 정보창 Setting...
    public void Setting( ProtoSoulStone pss ) 
    {
        string info = "";
        Text real = mt_SoulStoneInfoReal;

        info = EpicTales.s_Instance.getGradeText( pss.grade );
        mt_SoulStoneInfo.text = info;
        real.text = info;

        if( pss.totalReinforce > 0 ) 
        {
            real.text = mt_SoulStoneInfo.text = info += string.Format( " {0} +{1}\n", Translation.GetStr( pss.soulStoneElement.SoulStoneNameID ), pss.totalReinforce );
        } else {
            real.text = mt_SoulStoneInfo.text = info += string.Format( " {0}\n", Translation.GetStr( pss.soulStoneElement.SoulStoneNameID ) );
        }

        // 강화 수치.
        int Value = Mathf.RoundToInt( pss.mainOption.InitValue );
        int rValue = Mathf.RoundToInt( pss.mainOption.ReinforceValue );
        int rCount = pss.totalReinforce;
        string msName = EpicTales.s_Instance.getAbility( EpicTales.s_Instance.m_protoDataMgr.soulStoneMainOptionDataElementDic[ pss.mainOption.OptionID ].AbilityType ); // 속성이름.
        bool percent = EpicTales.s_Instance.m_protoDataMgr.soulStoneMainOptionDataElementDic[ pss.mainOption.OptionID ].ValueType == 2 ? true : false;

        // Example: InitValue 10, ReinforceValue 2 and three reinforcements give 10 + 3 × 2 = 16.
        int resultValue = Value + rCount * rValue; // 최종 수치.
        if( pss.totalReinforce >= Const.c_iMaxSoulStoneReinforce) { // 강화MAX일 땐 특정 수치만큼 더 올린다.
            // At the reinforce cap the last step's ReinforceValue is replaced by
            // FinishReinforceValue: if the cap were 5, with values 10 and 2 and a finish of 7, the
            // result is 10 + 4 × 2 + 7 = 25.
            resultValue = Value + ((rCount-1) * rValue) + Mathf.RoundToInt( pss.mainOption.FinishReinforceValue );
        }

        // ValueType 2 marks the main option as a percentage, so a % sign follows the value.
        if( percent ) {
            real.text = mt_SoulStoneInfo.text = info += string.Format( "\n{0} +{1}%", msName, resultValue );            
        } else {
            real.text = mt_SoulStoneInfo.text = info += string.Format( "\n{0} +{1}", msName, resultValue );
        }
        
        // 붙는 옵션...
        for( int i = 0; i < pss.subOption.Length; i++ ) 
        {
            if( pss.subOption[ i ].abilityType == 0 ) continue;

            real.text = mt_SoulStoneInfo.text = info += string.Format( "\n{0} +{1}", EpicTales.s_Instance.getAbility( pss.subOption[ i ].abilityType ), pss.subOption[ i ].Value );
        }  

    }
}
