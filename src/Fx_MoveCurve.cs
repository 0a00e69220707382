using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;

#endif
public class Fx_MoveCurve : Fx_Base {
	
	public AnimationCurve curveX;
	public AnimationCurve curveY;
	public AnimationCurve curveZ;

	private float timer = 0.0f;
	private Vector3 startPos;

	// Use this for initialization
	void Start () {
		//Post&Pre为结束模式，默认为Once(仅执行一次)，Loop则循环执行
		curveX.postWrapMode = WrapMode.Loop;
		curveY.postWrapMode = WrapMode.Loop;
		curveZ.postWrapMode = WrapMode.Loop;
        //存储初始局部坐标
        startPos = transform.localPosition;
	}
	
	// Update is called once per frame
	public override void	ExcuteUpdate () {
		
        //增加计时器来控制曲线变换
        timer += Time.deltaTime;
        //进行位置更新
        transform.localPosition = startPos + new Vector3(curveX.Evaluate(timer), curveY.Evaluate(timer), curveZ.Evaluate(timer));
	}
}
