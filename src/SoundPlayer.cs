using UnityEngine;

/// <summary>
/// The voice and effect sounds of one character. CharObj finds it on its own GameObject; attack and
/// skill sounds are picked by the index the animation event gives, hit sounds by skill slot (the
/// basic attack is slot -1, so slot n uses m_HitClips[n + 1]).
/// </summary>
public class SoundPlayer : MonoBehaviour
{
	public AudioSource m_AudioSource;
	public AudioClip[] m_AttackClips;
	public AudioClip[] m_SoundClips;
	public AudioClip[] m_HitClips;
	public AudioClip m_DieClip;
	public AudioClip m_VictoryClip;

	bool mb_Mute = false;

	public void SoundMute(bool bMute)
	{
		mb_Mute = bMute;
		m_AudioSource.mute = bMute;
	}

	public void PlayAttackSound(int idx)
	{
		if (idx < m_AttackClips.Length)
			Play(m_AttackClips[idx], false);
	}

	public void Sound_Play(int idx)
	{
		if (idx < m_SoundClips.Length)
			Play(m_SoundClips[idx], false);
	}

	public void Sound_Die()
	{
		Play(m_DieClip, false);
	}

	/// <summary>
	/// bUI plays the victory voice on the menu screens, where the battle sound setting does not
	/// apply.
	/// </summary>
	public void Sound_Victory(bool bUI = false)
	{
		Play(m_VictoryClip, bUI);
	}

	public void Sound_Victory_Stop()
	{
		if (m_AudioSource.clip == m_VictoryClip)
			m_AudioSource.Stop();
	}

	public AudioClip GetHitSoundClip(int skillSlot = -1)
	{
		if (skillSlot + 1 < m_HitClips.Length)
			return m_HitClips[skillSlot + 1];
		return null;
	}

	void Play(AudioClip clip, bool bUI)
	{
		if (clip == null || mb_Mute)
			return;
		if (!bUI && !EpicTales.s_Instance.m_bEnvSoundPaly)
			return;

		m_AudioSource.clip = clip;
		m_AudioSource.Play();
	}
}
