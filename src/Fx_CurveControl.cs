using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;

#endif
public class Fx_CurveControl : Fx_Base
{
    public bool isRotation = false;  //是否旋转
    public bool useOnEnable = false; //是否在OnEnable时初始化
    public WrapMode loopType; 
    public AnimationCurve curveX;
    public AnimationCurve curveY;
    public AnimationCurve curveZ;

    private float timer = 0.0f;
    //存储初始坐标
    private Vector3 startPos;
    public bool cacheStartPos;
    private bool startPosCached = false;

    // Use this for initialization
    void Start()
    {
        if (!useOnEnable)
        {
            //Post&Pre为结束模式，默认为Once则仅执行一次，Loop则循环执行
            curveX.postWrapMode = loopType;
            curveY.postWrapMode = loopType;
            curveZ.postWrapMode = loopType;

            timer = 0.0f;

            if (isRotation)
            {
                startPos = transform.localRotation.eulerAngles;
            }
            else
            {
                startPos = transform.localPosition;
            }
        }
    }

    private void OnEnable()
    {
        if (useOnEnable)
        {
            //Post&Pre为结束模式，默认为Once,则仅执行一次，Loop则循环执行
            curveX.postWrapMode = loopType;
            curveY.postWrapMode = loopType;
            curveZ.postWrapMode = loopType;

            timer = 0.0f;

            if (isRotation)
            {
                startPos = transform.localRotation.eulerAngles;
            }
            else
            {
                if (!cacheStartPos || !startPosCached)
                {
                    startPos = transform.localPosition;
                    startPosCached = true;
                }
            }
        }
    }
    // Update is called once per frame
    public override void ExcuteUpdate()
    {
        //增加计时器来控制曲线变换
        timer += Time.deltaTime;
        //进行位置更新
        if (isRotation)
        {
            transform.localRotation = Quaternion.Euler(startPos + new Vector3(curveX.Evaluate(timer), curveY.Evaluate(timer), curveZ.Evaluate(timer)));
        }
        else
        {
            transform.localPosition = startPos + new Vector3(curveX.Evaluate(timer), curveY.Evaluate(timer), curveZ.Evaluate(timer));
        }
    }
}
