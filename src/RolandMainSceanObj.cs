/*
 * On start, loads animation clips for two character objects from resource folders named after each
 * object's GameObject, then has each object play its standing-pose clip, passing 0.05 and true to
 * Play.
 */
using UnityEngine;

public class RolandMainSceanObj : MonoBehaviour
{
	public CharObj rolandObj;
	public CharObj slimeObj;

	void Start()
	{
		RuntimeAnimAdder rolandAnimAdder = rolandObj.GetComponent<RuntimeAnimAdder>();
		// The GameObject name is used both in the folder path and as the second argument, so
		// renaming the object changes which clips load.
		rolandAnimAdder.AddClipsFromResources("Characters/Player/" + rolandObj.gameObject.name, rolandObj.gameObject.name);
		rolandAnimAdder.Play(AnimState.stand_pose.GetName(), 0.05f, true);

		RuntimeAnimAdder slimeAnimAdder = slimeObj.GetComponent<RuntimeAnimAdder>();
		slimeAnimAdder.AddClipsFromResources("Characters/Monster/" + slimeObj.gameObject.name, slimeObj.gameObject.name);
		slimeAnimAdder.Play(AnimState.stand_pose.GetName(), 0.05f, true);
	}
}
