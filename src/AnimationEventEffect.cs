/*
 * Spawns effect prefabs when an animation event fires. OnAnimEffect loads a prefab from Resources
 * under Prefabs/Effect and instantiates it at the bone, or at the character when no bone is set.
 * It attaches an Fx_ParentDummy pointing at that transform and at the CharObj found in Start, then
 * schedules destruction after playTime seconds. A missing prefab is silently ignored.
 */
using UnityEngine;

public class AnimationEventEffect : MonoBehaviour
{
	public Transform bone;
	private CharObj obj;
	/// <summary>
	/// Lifetime in seconds of each spawned effect before it is destroyed.
	/// </summary>
	public float playTime = 2f;
	// Use this for initialization
	void Start()
	{
		obj = GetComponent< CharObj >();
	}

	// Update is called once per frame
	void Update()
	{
	}

	/// <summary>
	/// effPath is relative to Prefabs/Effect. The method is reached by name from an animation
	/// event.
	/// </summary>
	void OnAnimEffect( string effPath )
	{
		GameObject effPref = Resources.Load( "Prefabs/Effect/" + effPath ) as GameObject;
		if( effPref == null ) return;

		if( bone == null )
		{
			GameObject eff = (GameObject)GameObject.Instantiate( effPref, obj.gameObject.transform.position, obj.gameObject.transform.rotation );
			Fx_ParentDummy pd = eff.GetComponent< Fx_ParentDummy >();
			if( pd == null )
			{
				pd = eff.AddComponent< Fx_ParentDummy >();
			}

			pd.ParentDummy = obj.gameObject.transform;
			pd.ParentObj = obj;
			GameObject.DestroyObject( eff, playTime );
		}
		else
		{
			GameObject eff = GameObject.Instantiate( effPref, bone.position, bone.rotation ) as GameObject;
			Fx_ParentDummy pd = eff.GetComponent< Fx_ParentDummy >();
			if( pd == null )
			{
				pd = eff.AddComponent< Fx_ParentDummy >();
			}

			pd.ParentDummy = bone;
			pd.ParentObj = obj;
			GameObject.DestroyObject( eff, playTime );
		}
	}
}
