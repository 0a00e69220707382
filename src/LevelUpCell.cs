/*
 * Plays a position animation once and then destroys its own GameObject. LateUpdate checks for that
 * only after Play has been called.
 */
using UnityEngine;

public class LevelUpCell : MonoBehaviour
{
    public PositionAnimation m_PositionAni;
    public AlphaAnimation m_AlphaAni;

    bool mb_Play;

    public void Play()
    {
        m_PositionAni.Play();
        mb_Play = true;
    }

    void LateUpdate()
    {
        if (!mb_Play)
        {
            return;
        }
        // Destroys the object once the position animation reports that it is no longer playing.
        if (!m_PositionAni.mb_IsPlay)
        {
            DestroyObject(this.gameObject);
        }
    }
}
