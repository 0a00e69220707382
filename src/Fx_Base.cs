using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif

public class Fx_Base : MonoBehaviour {
	
	public bool isRunning = true; //停止/播放开关
	protected ParticleSystem particleSystem; //粒子系统

	// Use this for initialization
	void Start () {
		particleSystem = GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {
	
		if(isRunning)
		{
			ExcuteUpdate();
		}
	}
	
	public virtual void ExcuteUpdate()
    {
		
	}
}
