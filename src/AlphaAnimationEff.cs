/*
 * Fades a UI Graphic's alpha along FontSizeCuve, starting from full opacity each time the object
 * is enabled, and stops updating once the elapsed time passes the curve's last key.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlphaAnimationEff : MonoBehaviour {

    public Graphic mt_Target;

    bool mb_Start = false;

    public AnimationCurve FontSizeCuve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(0.5f, 1));

    float Realtime;

    Keyframe[] FontOffsets;

    float offsetEnd;

    float totalEnd;

    bool inverseOffset;

    float time;
    float stay;
    float offset;

    float movementStart {
        get { return time + stay; }
    }

    void OnEnable() {
        mt_Target.color = new Color(mt_Target.color.r, mt_Target.color.g, mt_Target.color.b, 1.0f);
        FontOffsets = FontSizeCuve.keys;

        mb_Start = true;

        time = TimeManager.realtimeSinceStartup;
        offset = 0;
    }

    void Update() {
        if (!mb_Start)
            return;

        Realtime = TimeManager.realtimeSinceStartup;

        offsetEnd = FontOffsets[FontOffsets.Length - 1].time;
        totalEnd = offsetEnd;

        float timeDifference = Realtime - movementStart;
        offset = FontSizeCuve.Evaluate(timeDifference);

        if (timeDifference > totalEnd) {
            mb_Start = false;
        }

        float offsetTemp = 0.0f;
        offsetTemp = offset;
        offsetTemp = inverseOffset ? -offsetTemp : offsetTemp;

        // The curve's value becomes the alpha, and red, green and blue are forced to white,
        // replacing the Graphic's own tint. The default curve holds alpha at 1 through 0.5
        // seconds. The frame that ends the effect still applies this color.
        mt_Target.color = new Color(1.0f, 1.0f, 1.0f, offsetTemp);
    }
}
