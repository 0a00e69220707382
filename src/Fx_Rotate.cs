using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;

#endif
//控制旋转
public class Fx_Rotate : Fx_Base {
	public float rotationSpeedY = 0;
	public float rotationSpeedZ = 0;
	public float rotationSpeedX = 90;
	public Vector3 rotationVector = new Vector3(90,0,0);
	// Use this for initialization
	void Start () {
	}
	
    public override	void ExcuteUpdate()
    {
        //沿XYZ轴旋转
        transform.Rotate(new Vector3(rotationSpeedX, rotationSpeedY, rotationSpeedZ) * Time.deltaTime);
    }
}
