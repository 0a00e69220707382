/*
 * Extends the UI Button so that one chosen pointer event also plays a sound of type btnSoundType
 * through the audio manager of the shared s_Instance singleton. Each handler runs the Button base
 * behaviour first. It plays the sound only when the component is enabled, the event matches
 * trigger and the singleton exists. isEnter is set on enter and cleared on exit, and it gates
 * press and release.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using UnityEngine.UI;



public class ButtonSound : Button, IPointerClickHandler, IEventSystemHandler, IPointerEnterHandler, IPointerExitHandler, IPointerUpHandler, IPointerDownHandler
{
    public enum Trigger
    {
        OnClick,
        OnMouseOver,
        OnMouseOut,
        OnPress,
        OnRelease
    }

	public eButtonSoundType btnSoundType;
	public Trigger trigger = Trigger.OnClick;

    bool isEnter = false;

    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
        if (enabled && trigger == Trigger.OnClick && EpicTales.s_Instance != null)
        {
            EpicTales.s_Instance.m_audioBoxMgr.PlayButtonSound(btnSoundType);
        }
    }

    public override void OnPointerEnter(PointerEventData eventData)
    {
        isEnter = true;
        base.OnPointerEnter(eventData);
        if (enabled && trigger == Trigger.OnMouseOver && EpicTales.s_Instance != null)
        {
            EpicTales.s_Instance.m_audioBoxMgr.PlayButtonSound(btnSoundType);
        }
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        isEnter = false;
        base.OnPointerExit(eventData);
        if (enabled && trigger == Trigger.OnMouseOut && EpicTales.s_Instance != null)
        {
            EpicTales.s_Instance.m_audioBoxMgr.PlayButtonSound(btnSoundType);
        }
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        // A press or release while the pointer is outside the button returns before the base call.
        // Button then gets no down or up event at all, not just no sound.
        if (!isEnter)
            return;

        base.OnPointerDown(eventData);
        if (enabled && trigger == Trigger.OnPress && EpicTales.s_Instance != null)
        {
            EpicTales.s_Instance.m_audioBoxMgr.PlayButtonSound(btnSoundType);
        }
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        if (!isEnter)
            return;

        base.OnPointerUp(eventData);
        if (enabled && trigger == Trigger.OnRelease && EpicTales.s_Instance != null)
        {
            EpicTales.s_Instance.m_audioBoxMgr.PlayButtonSound(btnSoundType);
        }
    }
}
