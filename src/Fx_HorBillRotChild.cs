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
[ExecuteInEditMode]
public class Fx_HorBillRotChild : Fx_Base
{
    List<ParticleSystem> partList = new List<ParticleSystem>();
    // Use this for initialization
    void Awake()
    {
        ParticleSystem[] parts = gameObject.GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem p in parts)
        {
            if (!partList.Contains(p))
            {
                partList.Add(p);
            }
        }
    }
    public override void ExcuteUpdate()
    {
        for (int i = 0; i < partList.Count; i++)
        {
            ParticleSystem part = partList[i];
            if (part != null)
            {
                part.startRotation = Mathf.PI * part.transform.rotation.eulerAngles.y / 180f;
            }
        }
    }

}
