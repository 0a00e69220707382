using UnityEngine;
using UnityEngine.UI;
#if UNITY_EDITOR
using UnityEditor;

#endif
public class Fx_UVRawImage : Fx_Base
{
    public float m_fScrollSpeedX = 1f;
    public float m_fScrollSpeedY = 1f;
    public float m_fTilingX = 1f;
    public float m_fTilingY = 1f;
    public float m_fOffsetX = 0.0f;
    public float m_fOffsetY = 0.0f;

    protected RawImage m_RawImage;
    protected Vector3 m_OriginalScale = new Vector3();
    protected Vector2 m_OriginalTiling = new Vector2();
    protected Vector2 m_EndOffset = new Vector2();
    protected Vector2 m_RepeatOffset = new Vector2();

    // Use this for initialization

    void Start()
    {
        m_RawImage = GetComponent<RawImage>();
        if (m_RawImage == null ||
            m_RawImage.materialForRendering == null ||
            m_RawImage.materialForRendering.mainTexture == null)
        {
            enabled = false;
        }
        else
        {
            m_RawImage.materialForRendering.mainTextureScale = new Vector2(m_fTilingX, m_fTilingY);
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
    public override	void ExcuteUpdate()
    {
        if (m_RawImage == null ||
            m_RawImage.materialForRendering == null ||
            m_RawImage.materialForRendering.mainTexture == null)
        {
            return;
        }
        if (m_fScrollSpeedX != 0 && m_OriginalScale.x != 0)
        {
            m_fTilingX = m_OriginalTiling.x * (transform.lossyScale.x / m_OriginalScale.x);
        }
        if (m_fScrollSpeedY != 0 && m_OriginalScale.y != 0)
        {
            m_fTilingY = m_OriginalTiling.y * (transform.lossyScale.y / m_OriginalScale.y);
        }
        m_RawImage.materialForRendering.mainTextureScale = new Vector2(m_fTilingX, m_fTilingY);
        m_fOffsetX += Time.deltaTime * m_fScrollSpeedX;
        m_fOffsetY += Time.deltaTime * m_fScrollSpeedY;
        m_fOffsetX = (m_fOffsetX * 1000000) % 1000000 * 0.000001f;
        m_fOffsetY = (m_fOffsetY * 1000000) % 1000000 * 0.000001f;
        m_RawImage.materialForRendering.mainTextureOffset = new Vector2(m_fOffsetX, m_fOffsetY);
    }
}
