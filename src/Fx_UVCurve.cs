using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif
public class Fx_UVCurve : MonoBehaviour {
	
    public AnimationCurve m_fScrollCurveX = new AnimationCurve();
    public AnimationCurve m_fScrollCurveY = new AnimationCurve();
    public AnimationCurve m_fTilingCurveX = new AnimationCurve();
    public AnimationCurve m_fTilingCurveY = new AnimationCurve();
    public float m_fOffsetStartX = 0.0f;
    public float m_fOffsetStartY = 0.0f;
    [System.NonSerialized]
    public float m_fOffsetX = 0.0f;
    [System.NonSerialized]
    public float m_fOffsetY = 0.0f;

    protected Renderer m_Renderer;
    protected Vector3 m_OriginalScale = new Vector3();
    protected Vector2 m_OriginalTiling = new Vector2();
    protected Vector2 m_EndOffset = new Vector2();
    protected Vector2 m_RepeatOffset = new Vector2();

    float startTime = -1;
    public float m_fScrollSpeedX
    {
        get
        {
            return m_fScrollCurveX.Evaluate(Time.time - startTime);
        }
    }
    public float m_fScrollSpeedY
    {
        get
        {
            return m_fScrollCurveY.Evaluate(Time.time - startTime);
        }
    }


    public float m_fTilingX
    {
        get
        {
            return m_fTilingCurveX.Evaluate(Time.time - startTime);
        }
    }
    public float m_fTilingY
    {
        get
        {
            return m_fTilingCurveY.Evaluate(Time.time - startTime);
        }
    }
    // Use this for initialization

    void Start()
    {
        m_Renderer = GetComponent<Renderer>();
        if (m_Renderer == null ||
            m_Renderer.sharedMaterial == null ||
            m_Renderer.sharedMaterial.mainTexture == null)
        {
            enabled = false;
        }
        else
        {
            GetComponent<Renderer>().material.mainTextureScale = new Vector2(m_fTilingX, m_fTilingY);
            float _RepeatOffsetTotalX = m_fOffsetX + m_fTilingX;
            m_RepeatOffset.x = _RepeatOffsetTotalX - (int)_RepeatOffsetTotalX;
            if (m_RepeatOffset.x < 0)
                m_RepeatOffset.x += 1;
            float _RepeatOffsetTotalY = m_fOffsetY + m_fTilingY;
            m_RepeatOffset.y = _RepeatOffsetTotalY - (int)_RepeatOffsetTotalY;
            if (m_RepeatOffset.y < 0)
                m_RepeatOffset.y += 1;
            m_EndOffset.x = 1 - (m_fTilingX - (int)m_fTilingX + (((m_fTilingX - (int)m_fTilingX) < 0) ? 1 : 0));
            m_EndOffset.y = 1 - (m_fTilingY - (int)m_fTilingY + (((m_fTilingY - (int)m_fTilingY) < 0) ? 1 : 0));
        }
    }

    // Update is called once per frame

    void Update()
    {
        if (m_Renderer == null ||
            m_Renderer.sharedMaterial == null ||
            m_Renderer.sharedMaterial.mainTexture == null)
        {
            return;
        }
        GetComponent<Renderer>().material.mainTextureScale = new Vector2(m_fTilingX, m_fTilingY);
        m_fOffsetX += Time.deltaTime * m_fScrollSpeedX;
        m_fOffsetY += Time.deltaTime * m_fScrollSpeedY;
        m_fOffsetX = (m_fOffsetX * 1000000) % 1000000 * 0.000001f;
        m_fOffsetY = (m_fOffsetY * 1000000) % 1000000 * 0.000001f;
        m_Renderer.material.mainTextureOffset = new Vector2(m_fOffsetX, m_fOffsetY);
    }

    private void OnEnable()
    {
        startTime = Time.time;
        m_fOffsetX = m_fOffsetStartX;
        m_fOffsetY = m_fOffsetStartY;
    }
}
