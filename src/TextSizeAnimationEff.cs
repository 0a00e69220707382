/*
 * Scales a Text's transform along a curve over real time. Enabling it resets the scale and records
 * the start time, and each Update evaluates the curve at the elapsed time until that time passes
 * the curve's last key.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextSizeAnimationEff : MonoBehaviour 
{
	public UnityEngine.UI.Text mt_Target;

	public AnimationCurve FontSizeCuve = new AnimationCurve(
		new Keyframe(0f, 1f), new Keyframe(0.5f, 1f)
	);

    #region Private member variables

    private bool mb_Start = false;
	private float Realtime = 0;
	private Keyframe[] FontOffsets;

	private float offsetEnd;
	private float totalEnd;
	private bool inverseOffset;

	private float time;
	private float stay;

	private float movementStart { get { return time + stay; } }
	private float offset = 0;

    #endregion

	private void OnEnable()
	{
		mt_Target.transform.localScale = Vector3.one;

		FontOffsets = FontSizeCuve.keys;

		mb_Start = true;
		time = TimeManager.realtimeSinceStartup;

		offset = 0;
	}

    private void Update()
    {
		if(!mb_Start) { return; }

		Realtime = TimeManager.realtimeSinceStartup;

		// The last key's time marks the end, e.g. keys at 0 and 0.5 stop updates once more than
		// 0.5 seconds have passed; the frame that crosses it still applies the curve value.
		offsetEnd = FontOffsets[FontOffsets.Length -1].time;

		totalEnd = offsetEnd;

		float Psenc = Realtime - movementStart;

		offset = FontSizeCuve.Evaluate(Psenc);

		if(Psenc > totalEnd) { mb_Start = false; }

		float num = 0;
		num = offset;

		num = inverseOffset ? -num : num;

		// Z is kept at 1 so only width and height follow the curve.
		mt_Target.transform.localScale = new Vector3(num, num, 1);
    }
}
