using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;

#endif
[RequireComponent(typeof(TrailRenderer))] //必须挂载TrailRenderer组件
[ExecuteInEditMode]
public class Fx_TrailColor : MonoBehaviour {

	public Color color;          //拖尾线颜色
	private Material trailMat;   //拖尾线材质
	// Use this for initialization
	void Start () 
	{
		if (Application.isPlaying)
		{
            //运行时拿材质
			trailMat = GetComponent<TrailRenderer>().material;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Application.isPlaying)
		{
            //设置线条颜色
			trailMat.SetColor("_TintColor", color);
		}
		else
		{
            //设置线条颜色
			GetComponent<TrailRenderer>().sharedMaterial.SetColor("_TintColor", color);
		}
	}
}
