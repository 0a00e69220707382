/*
 * A UIMenu for production requests whose HideMenu hands closing to the shared UI manager under
 * MENUNAME_E.ProductionRequestMenu.
 */
using UnityEngine;

public class ProductionRequestMenu : UIMenu
{
    public CanvasGroupAlphaAnimation m_Character;

    private float npcCameraOriginDepth;
    private Camera menuCamera;

    void Awake()
    {
        Camera[] cameras = Camera.allCameras;
    }

    public void HideMenu()
    {
        UIManager.s_Instance.HideMenu(MENUNAME_E.ProductionRequestMenu);
    }

    public void SettingMenu()
    {
    }
}
