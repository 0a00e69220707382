// Stands in for iTween, for the one tween the game calls: ShakePosition, which shakes a target's
// position by up to "amount" on each axis, fading to nothing over "time" seconds (real time when
// "ignoretimescale" is set), and then puts it back where it was.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	private Vector3 m_StartPosition;
	private Vector3 m_Amount;
	private float m_Time;
	private bool mb_IgnoreTimeScale;
	private float m_Elapsed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	// A new shake of a target that is still shaking starts over from its first position.
	public static void ShakePosition(GameObject target, Hashtable args)
	{
		iTween tween = target.GetComponent<iTween>();
		if (tween == null)
		{
			tween = target.AddComponent<iTween>();
			tween.m_StartPosition = target.transform.position;
		}

		tween.m_Amount = (Vector3)args["amount"];
		tween.m_Time = Convert.ToSingle(args["time"]);
		tween.mb_IgnoreTimeScale = args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"];
		tween.m_Elapsed = 0f;
	}

	void Update()
	{
		m_Elapsed += mb_IgnoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;

		if (m_Elapsed >= m_Time)
		{
			transform.position = m_StartPosition;
			Destroy(this);
			return;
		}

		float fade = 1f - m_Elapsed / m_Time;
		transform.position = m_StartPosition + new Vector3(
			UnityEngine.Random.Range(-m_Amount.x, m_Amount.x) * fade,
			UnityEngine.Random.Range(-m_Amount.y, m_Amount.y) * fade,
			UnityEngine.Random.Range(-m_Amount.z, m_Amount.z) * fade);
	}
}
