using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;

#endif
[ExecuteInEditMode]
public class Fx_ModifyMaterial : MonoBehaviour
{

    private Material material; //当前material对象
    public Vector2 Tiling = Vector2.one; //材质平铺系数
    public Vector2 Offset = Vector2.zero;  //材质偏移系数 
    private Renderer fxRenderer; //材质渲染器，控制器


    // Use this for initialization
    void Start()
    {
        fxRenderer = GetComponent<Renderer>();
        if (Application.isPlaying)
        {
            //防止材质渲染器 为空
            if (fxRenderer == null) return;
            //运行时修改获取材质
            material = fxRenderer.material;
        }
    }

    // Update is called once per frame
    void Update()
    {
        //在play模式修改materail对象
        if (Application.isPlaying)
        {
            if (material == null) return;
            //材质TextureOffset即为 offset值
            material.mainTextureOffset = Offset;
            //TextureScale即为 tiling值
            material.mainTextureScale = Tiling;
        }
        else //反之修改sharedMaterial
        {
            if (fxRenderer == null) return;
            fxRenderer.sharedMaterial.mainTextureOffset = Offset;
            fxRenderer.sharedMaterial.mainTextureScale = Tiling;
        }
    }
}
