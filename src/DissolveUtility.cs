/*
 * Runs as a coroutine that raises the _Dissolve shader value of every child renderer's materials
 * from 0 to 1 over DissolveTime seconds, one step per frame.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 사라지는 연출. Fades a dead character's renderers out before it is removed.
/// </summary>
public static class DissolveUtility
{
	const float DissolveTime = 1f;

	public static IEnumerator ApplyDissolveFadeOut(CharObj charObj)
	{
		Renderer[] renderers = charObj.GetComponentsInChildren<Renderer>();
		float time = 0f;
		while (time < DissolveTime)
		{
			time += Time.deltaTime;
			float ratio = Mathf.Clamp01(time / DissolveTime);
			for (int i = 0; i < renderers.Length; i++)
			{
				// A renderer destroyed during the fade compares equal to null and is skipped.
				if (renderers[i] == null)
					continue;
				Material[] materials = renderers[i].materials;
				for (int j = 0; j < materials.Length; j++)
				{
					if (materials[j].HasProperty("_Dissolve"))
						materials[j].SetFloat("_Dissolve", ratio);
				}
			}
			yield return null;
		}
	}
}
