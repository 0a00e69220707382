using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 런타임 애니메이션. Loads a character's clips from Resources into its Animation when it is
/// made, then plays them by state name ("stand", "attack", ...).
/// </summary>
public class RuntimeAnimAdder : MonoBehaviour
{
	public GameObject billboardEff;

	Animation m_Animation;
	Dictionary<string, AnimationClip> clipDic = new Dictionary<string, AnimationClip>();
	string m_CurrentAnimation = string.Empty;
	float m_Speed = 1f;

	public string currentAnimation
	{
		get { return m_CurrentAnimation; }
	}

	Animation animationComponent
	{
		get
		{
			if (m_Animation == null)
			{
				m_Animation = GetComponent<Animation>();
				if (m_Animation == null)
					m_Animation = gameObject.AddComponent<Animation>();
			}
			return m_Animation;
		}
	}

	/// <summary>
	/// Adds every clip found under path. A clip named "prefix_attack" is added as "attack". Returns
	/// the names added.
	/// </summary>
	public List<string> AddClipsFromResources(string path, string prefix)
	{
		List<string> nameList = new List<string>();
		AnimationClip[] clips = Resources.LoadAll<AnimationClip>(path);
		for (int i = 0; i < clips.Length; i++)
		{
			string clipName = clips[i].name;
			if (!string.IsNullOrEmpty(prefix) && clipName.StartsWith(prefix + "_"))
				clipName = clipName.Substring(prefix.Length + 1);

			animationComponent.AddClip(clips[i], clipName);
			clipDic[clipName] = clips[i];
			nameList.Add(clipName);
		}
		return nameList;
	}

	/// <summary>
	/// Cross fades to the clip over fadeLength seconds and returns how long it plays at the
	/// current speed; 0 when the character has no such clip. With restart the clip starts over
	/// even when it is already playing.
	/// </summary>
	public float Play(string animName, float fadeLength, bool restart)
	{
		AnimationClip clip;
		if (!clipDic.TryGetValue(animName, out clip))
		{
			m_CurrentAnimation = animName;
			return 0f;
		}

		if (restart || m_CurrentAnimation != animName)
		{
			animationComponent.Stop(animName);
			animationComponent.CrossFade(animName, fadeLength);
		}
		m_CurrentAnimation = animName;
		return GetClipPlayTime(animName);
	}

	/// <summary>
	/// Plays the clip at once, or cross fades over fadeLength seconds when that is above 0.
	/// </summary>
	public void PlayNow(string animName, float fadeLength = 0f)
	{
		m_CurrentAnimation = animName;
		if (!clipDic.ContainsKey(animName))
			return;

		if (fadeLength > 0f)
			animationComponent.CrossFade(animName, fadeLength);
		else
			animationComponent.Play(animName);
	}

	public void AnimationSpeed(float speed)
	{
		m_Speed = speed;
		foreach (AnimationState state in animationComponent)
			state.speed = speed;
	}

	public float GetClipPlayTime(string animName)
	{
		AnimationClip clip;
		if (!clipDic.TryGetValue(animName, out clip) || m_Speed <= 0f)
			return 0f;
		return clip.length / m_Speed;
	}

	public bool IsAnimClip(string animName)
	{
		return clipDic.ContainsKey(animName);
	}

	/// <summary>
	/// Forgets the current clip, so the next Play of it starts over.
	/// </summary>
	public void InitCurrentAnim()
	{
		m_CurrentAnimation = string.Empty;
	}
}
