/*
 * Shows an integer tag on its label and passes that tag, or a back press, to the stage viewer
 * manager singleton.
 */
using UnityEngine;

public class StageViewerBtn : MonoBehaviour
{
    int _tag;
    public int tagVal
    {
        get { return _tag; }
        set { _tag = value; label.text = _tag.ToString(); }
    }
    public UnityEngine.UI.Text label;

    public void OnClick()
    {
        StageViewerMgr.Instance.clickStageBtn(tagVal);
    }

    public void OnClickBack()
    {
        StageViewerMgr.Instance.ClickBack();
    }
}
