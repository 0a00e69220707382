/*
 * Shows a shared tooltip on press and closes it when the left mouse button is released. Down runs
 * a virtual hook, then shows the tooltip anchored to this rect if isShowActive is set, then runs a
 * second hook. Update closes the tooltip when the left mouse button goes up.
 */
using UnityEngine;

public class ToolTipButton : MonoBehaviour
{
    #region Interface
    RectTransform _rectTrans;

    public enum ToolTipAnchor
    {
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
    }

    [SerializeField]
    public ToolTipAnchor anchorType;

    /// <summary>
    /// A subclass can clear this in PrefareDownEvent to skip the tooltip; CloseInfo sets it back to
    /// true.
    /// </summary>
    protected bool isShowActive = true;
    public Vector2 TooltipOffsetVector = Vector2.zero;
    public RectTransform rectTrans
    {
        get
        {
            // Cached on first access.
            if (_rectTrans == null)
            {
                _rectTrans = transform.GetComponent<RectTransform>();
            }
            return _rectTrans;
        }
    }

    public void Down()
    {
        PrefareDownEvent();

        if (isShowActive)
            ViewInfo();

        AfterDownEvent();
    }

    protected virtual void PrefareDownEvent() { }
    protected virtual void AfterDownEvent() { }

    protected bool isShowing = false;

    public void Update()
    {
        if (isShowing && Input.GetMouseButtonUp(0))
            CloseInfo();
    }

    void ViewInfo()
    {
        SubInfoTooltip stp = ToolTipWindowMgr.getToolTip;

        stp.LayoutCalculate(anchorType, rectTrans, TooltipOffsetVector);

        stp.Show();
        isShowing = true;
    }

    public void CloseInfo()
    {
        ToolTipWindowMgr.getInstance.toolTip.Close();
        isShowing = false;
        isShowActive = true;
    }

    #endregion
}
