using System.Collections.Generic;
using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;

#endif
/*
 * BillBoard的作用：
 * 美术制作2D序列帧动画，局限性很大，不管怎么调整，始终会有一个水平位移。
 * 使用billboard技术加上以某一个固定平面多张排列的方式，绚丽性更强更逼真
 * 
 * BillBoard脚本注意：
 * FX_BillBoard脚本，主要目的是让emitter（也就是带特效的模型）的正方向，永远朝向camera，这样实现了模型多个平面同时交叉显示。
 *
 * FX_HorBillRot脚本注意：
 *ShuriKenSystem的Start rotation若设置为特效Transform的函数Y度数的话，可以实现，原本橫着的面片，现在永远跟随角色朝向。 
 */
/*放置在所有模型上，通过获取模型跟摄像机的位置信息，让模型的正面朝向摄像机*/
[ExecuteInEditMode]
public class FX_billboard : Fx_Base
{
    //保存场景中的摄像机，缓存起来优化
    public static List<Camera> billboardCamera = new List<Camera>();

    // Use this for initialization
    void Start()
    {

    }
    public override void ExcuteUpdate()
    {
        if (BattleMgr.s_Instance != null)
        {
            if (billboardCamera.Count > 0)
            {
                Vector3 directVec = new Vector3(this.transform.position.x, billboardCamera[0].gameObject.transform.position.y, billboardCamera[0].gameObject.transform.position.z);
                this.transform.LookAt(directVec);
            }
            else
            {
                this.transform.LookAt(Camera.main.transform);
            }
        }
        else
        {
            if (billboardCamera.Count > 0)
            {
                this.transform.LookAt(billboardCamera[0].gameObject.transform);
            }
        }
    }
}
