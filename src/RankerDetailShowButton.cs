/*
 * A tooltip button whose press handling defers entirely to ToolTipButton.
 */
using UnityEngine;

public class RankerDetailShowButton : ToolTipButton {

	void Start()
	{

	}

	void Update()
	{

	}

	protected override void PrefareDownEvent()
	{
		base.PrefareDownEvent ();
	}
}
