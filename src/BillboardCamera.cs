using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif

public class BillboardCamera : MonoBehaviour
{
	public Camera camera;

	void Start ()
    {
	
	}
	
	void Update ()
    {

	}

	void OnEnable()
	{
		FX_billboard.billboardCamera.Add(camera);
		FX_billboard.billboardCamera.Sort(new SortCamera());
	}

	void OnDisable()
	{
		FX_billboard.billboardCamera.Remove(camera);
		FX_billboard.billboardCamera.Sort(new SortCamera());
	}
}
