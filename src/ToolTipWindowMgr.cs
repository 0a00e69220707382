/// <summary>
/// Keeps the tooltip window the current screen uses. A screen makes its own SubInfoTooltip the
/// current one with InitTooltip; the tooltip buttons and cells then fill and show it through here.
/// </summary>
public class ToolTipWindowMgr
{
	static ToolTipWindowMgr s_Instance = null;

	public SubInfoTooltip toolTip;

	public static ToolTipWindowMgr getInstance
	{
		get
		{
			if (s_Instance == null)
				s_Instance = new ToolTipWindowMgr();
			return s_Instance;
		}
	}

	public static SubInfoTooltip getToolTip
	{
		get { return getInstance.toolTip; }
	}
}
