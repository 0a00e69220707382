/*
 * Turns a character's sword-trail objects on and off: Start hides all of them and announces itself
 * to the GameObject, and OnTrailVFX and OffTrailVFX switch every object in the array together.
 */
using UnityEngine;

public class OnTrailController : MonoBehaviour
{
	// 소드트레일 VFX는 오브젝트로 표현된다(Prefab)
	public GameObject[] trailObject;
		
	// Use this for initialization
	void Start ()
	{
		if(trailObject == null)
		{
			DBG.Log("(Off) Hnd trail object not llinked");
			return;
		}
		for (int i = 0; i < trailObject.Length; i++)
		{
			trailObject[i].SetActive(false);
		}

		// Passes itself to any SignInController method on this GameObject's components;
		// DontRequireReceiver means nothing is raised if none exists.
		this.gameObject.SendMessage("SignInController", this, SendMessageOptions.DontRequireReceiver);
	}
	
	// 이펙트 또는 오브젝트를 활성화한다
	public void OnTrailVFX(int index)
	{
		if(trailObject == null)
		{
			DBG.Log("(On) Hnd trail object not llinked");
			return;
		}
		// Every trail object is activated, whatever the value of index.
		for (int i = 0; i < trailObject.Length; i++)
		{
			trailObject[i].SetActive(true);
		}
	}

	// 이펙트 또는 오브젝트를 비활성화한다
	public void OffTrailVFX(int index = 0)
	{
		if(trailObject == null)
		{
			DBG.Log("(Off) Hnd trail object not llinked");
			return;
		}
		for (int i = 0; i < trailObject.Length; i++)
		{
			trailObject[i].SetActive(false);
		}
	}
}
