/*
 * Shows a floating popup of stat gains. One of the three StartEff overloads fills the Text and
 * arms the effect, and Update then animates it from the clock time taken in OnEnable. Each frame
 * the text rises along offsetCurve, the text and its outline fade together along alphaCurve, and
 * the text grows from a tiny size along scaleCurve. Once the elapsed time passes the last key of
 * the longest curve, the whole GameObject is destroyed, so each instance plays only once.
 */
using UnityEngine;
using UnityEngine.UI;

public class AbilityTextEff : MonoBehaviour {

    public Text mt_Ability;

    BaseObj m_BaseObj;
    HeroElement m_HeroElement;

    bool mb_Start = false;
    GameObject mg_TargetObj;

    /// <summary>
    /// By default the text rises 40 units over 3 seconds, fades from full alpha at 1 second to zero
    /// at 3 seconds, and reaches full size within the first quarter second. totalEnd is the latest
    /// of the three last keys, which is 3 seconds with these defaults.
    /// </summary>
    public AnimationCurve offsetCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(3, 40));
    public AnimationCurve alphaCurve = new AnimationCurve(new Keyframe(1, 1), new Keyframe(3, 0));
    public AnimationCurve scaleCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.25f, 1));

    float Realtime;

    /// <summary>
    /// Multiplier on the scale curve's value; 1 keeps the curve's own sizes.
    /// </summary>
    float size = 1;
    Keyframe[] offsets;
    Keyframe[] alphas;
    Keyframe[] scales;

    float offsetEnd;
    float alphaEnd;
    float scalesEnd;

    float totalEnd;

    bool inverseOffset;

    float time;
    float stay;
    float offset;

    Outline outLine;

    float movementStart {
        get { return time + stay; }
    }

    /// <summary>
    /// The key arrays are copied here so Update can read each curve's end time. The start time is
    /// taken on enable, not in StartEff, so any wait before StartEff counts toward the animation.
    /// The 0.01 scale keeps the text tiny until the scale curve takes over.
    /// </summary>
    void OnEnable() {
        offsets = offsetCurve.keys;
        alphas = alphaCurve.keys;
        scales = scaleCurve.keys;

        outLine = GetComponent<Outline>();

        time = TimeManager.realtimeSinceStartup;
        this.mt_Ability.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        this.mt_Ability.gameObject.SetActive(true);
        offset = 0;
    }

    void Update() {
        if (!mb_Start)
            return;

        Realtime = TimeManager.realtimeSinceStartup;

        offsetEnd = offsets[offsets.Length - 1].time;
        alphaEnd = alphas[alphas.Length - 1].time;
        scalesEnd = scales[scales.Length - 1].time;
        // The effect lasts until the latest of the three curves ends, which is 3 seconds with the
        // default curves.
        totalEnd = Mathf.Max(scalesEnd, Mathf.Max(offsetEnd, alphaEnd));

        // Offset and alpha run on the time since movementStart, while the scale below runs on the
        // time since enable.
        float timeDifference = Realtime - movementStart;

        offset = offsetCurve.Evaluate(timeDifference);

        this.mt_Ability.color = new Color(this.mt_Ability.color.r, 
                                            this.mt_Ability.color.g, 
                                            this.mt_Ability.color.b, 
                                            alphaCurve.Evaluate(timeDifference));
        // The Outline's alpha follows the same curve, so the border fades along with the letters.
        this.outLine.effectColor = new Color(this.outLine.effectColor.r,
                                            this.outLine.effectColor.g,
                                            this.outLine.effectColor.b,
                                            alphaCurve.Evaluate(timeDifference));
        
        // Clamped at 0.001 so the scale never drops to zero. At enable time the default curve
        // gives 0, which becomes 0.001.
        float scaleValue = scaleCurve.Evaluate(Realtime - time) * size;
        if (scaleValue < 0.001f) { 
            scaleValue = 0.001f; 
        }

        this.mt_Ability.transform.localScale = new Vector3(scaleValue, scaleValue, scaleValue);

        // Destroys the whole GameObject, not only the text, once the time passes totalEnd. With
        // the defaults this is about 3 seconds after enable.
        if (timeDifference > totalEnd) {
            DestroyObject(gameObject);
        } else {
            this.mt_Ability.enabled = true;
        }

        // inverseOffset flips the drift so the text sinks instead of rising. At the default end
        // the y position is 40, or -40 when flipped.
        float offsetTemp = 0.0f;
        offsetTemp = offset;
        offsetTemp = inverseOffset ? -offsetTemp : offsetTemp;
        transform.localPosition = new Vector3(0, offsetTemp, 0);
    }

    /// <summary>
    /// The leading newline puts the stat one row down. The value string is shown exactly as given,
    /// after a plus sign.
    /// </summary>
    public void StartEff(eAbilityType type, string value) {
        mt_Ability.text = string.Format("\n{0} +{1}", 
                                        EpicTales.s_Instance.getAbility(type), 
                                        value 
                                        );
        mb_Start = true;
    }

    /// <summary>
    /// Formats trainingVal into the translated template with id 442; the template decides where the
    /// number appears.
    /// </summary>
    public void StartEff(int trainingVal) {
        mt_Ability.text = string.Format(Translation.GetStr(442),
                                        trainingVal
                                        );
        mb_Start = true;
    }

    //처음에 훈련 전투력 값을 띄우는 용도
    public void StartEff(BaseObj bo) {
        // Looks up the hero's data by m_iVnum. The dictionary indexer throws KeyNotFoundException
        // if that vnum has no entry.
        m_BaseObj = bo;

        m_HeroElement = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[m_BaseObj.m_iVnum];

        StatData st = m_HeroElement.heroTrainingData;

        float now = m_BaseObj.m_iTraining;

        string ability = string.Empty;

        // stat*now - stat*(now-1) reduces to the per-level stat itself, up to float rounding. For
        // example, AttackDamage 12.5 at training 4 gives 50 - 37.5 = 12.5, which the "0.#" format
        // shows as "+12.5"; a value of 7 would show as "+7". Stats of zero or less are left out.
        float offsetValue = st.AttackDamage * now - st.AttackDamage * (now - 1);
        if (offsetValue > 0) {
            // Only this first line has no leading newline; every later stat adds "\n" first. So if
            // AttackDamage is skipped, the text starts with an empty line.
            ability = string.Format("{0} +{1}",EpicTales.s_Instance.getAbility(eAbilityType.AttackDamage), offsetValue.ToString("0.#"));
        }

        offsetValue = st.AbilityPower * now - st.AbilityPower * (now - 1);
        if (offsetValue > 0) {
            ability += string.Format("\n{0} +{1}", EpicTales.s_Instance.getAbility(eAbilityType.AbilityPower), offsetValue.ToString("0.#"));
        }

        offsetValue = st.HitPoint * now - st.HitPoint * (now - 1);
        if (offsetValue > 0) {
            ability += string.Format("\n{0} +{1}", EpicTales.s_Instance.getAbility(eAbilityType.HitPoint), offsetValue.ToString("0.#"));
        }

        offsetValue = st.Armor * now - st.Armor * (now - 1);
        if (offsetValue > 0) {
            ability += string.Format("\n{0} +{1}", EpicTales.s_Instance.getAbility(eAbilityType.Armor), offsetValue.ToString("0.#"));
        }

        offsetValue = st.Resistance * now - st.Resistance * (now - 1);
        if (offsetValue > 0) {
            ability += string.Format("\n{0} +{1}", EpicTales.s_Instance.getAbility(eAbilityType.Resistance), offsetValue.ToString("0.#"));
        }

        offsetValue = st.CriticalChance * now - st.CriticalChance * (now - 1);
        if (offsetValue > 0) {
            ability += string.Format("\n{0} +{1}", EpicTales.s_Instance.getAbility(eAbilityType.CriticalChance), offsetValue.ToString("0.#"));
        }

        offsetValue = st.CriticalDamage * now - st.CriticalDamage * (now - 1);
        if (offsetValue > 0) {
            ability += string.Format("\n{0} +{1}", EpicTales.s_Instance.getAbility(eAbilityType.CriticalDamage), offsetValue.ToString("0.#"));
        }

        offsetValue = st.ArmorPenetration * now - st.ArmorPenetration * (now - 1);
        if (offsetValue > 0) {
            ability += string.Format("\n{0} +{1}", EpicTales.s_Instance.getAbility(eAbilityType.ArmorPenetration), offsetValue.ToString("0.#"));
        }

        offsetValue = st.ResistReduction * now - st.ResistReduction * (now - 1);
        if (offsetValue > 0) {
            ability += string.Format("\n{0} +{1}", EpicTales.s_Instance.getAbility(eAbilityType.ResistReduction), offsetValue.ToString("0.#"));
        }

        offsetValue = st.Dodge * now - st.Dodge * (now - 1);
        if (offsetValue > 0) {
            ability += string.Format("\n{0} +{1}", EpicTales.s_Instance.getAbility(eAbilityType.Dodge), offsetValue.ToString("0.#"));
        }

        offsetValue = st.HPRecovery * now - st.HPRecovery * (now - 1);
        if (offsetValue > 0) {
            ability += string.Format("\n{0} +{1}", EpicTales.s_Instance.getAbility(eAbilityType.HPRecovery), offsetValue.ToString("0.#"));
        }

        offsetValue = st.MPRecovery * now - st.MPRecovery * (now - 1);
        if (offsetValue > 0) {
            ability += string.Format("\n{0} +{1}", EpicTales.s_Instance.getAbility(eAbilityType.MPRecovery), offsetValue.ToString("0.#"));
        }

        offsetValue = st.HPSteal * now - st.HPSteal * (now - 1);
        if (offsetValue > 0) {
            ability += string.Format("\n{0} +{1}", EpicTales.s_Instance.getAbility(eAbilityType.HPSteal), offsetValue.ToString("0.#"));
        }

        offsetValue = st.HPGrow * now - st.HPGrow * (now - 1);
        if (offsetValue > 0) {
            ability += string.Format("\n{0} +{1}", EpicTales.s_Instance.getAbility(eAbilityType.HPGrow), offsetValue.ToString("0.#"));
        }

        offsetValue = st.Hit * now - st.Hit * (now - 1);
        if (offsetValue > 0) {
            ability += string.Format("\n{0} +{1}", EpicTales.s_Instance.getAbility(eAbilityType.Hit), offsetValue.ToString("0.#"));
        }

        mt_Ability.text = ability;

        mb_Start = true;
    }
}
