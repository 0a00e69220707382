/*
 * Displays one board post: OnVisible stores the info and writes the name and body. When bRecommand
 * is set, the marker object is shown and the name moves to x 30. Otherwise the marker is hidden
 * and the name sits at x -65. The name's y is kept and its z is forced to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuildBoardWrittenCell : MonoBehaviour {

    [HideInInspector]
    public int myListIdx;

    public LocalizedText bodyText;
    public LocalizedText userNameText;
    public GameObject gmTextObj;

    private float gmX = 30f;
    private float normalX = -65f;

    private BoardWrittenCellInfo myInfo;

    public void OnVisible(BoardWrittenCellInfo info)
    {
        myInfo = info;
        SettingCell();
    }

    void SettingCell()
    {
        userNameText.text = myInfo.userNameStr;
        bodyText.text = myInfo.bodyStr;

        gmTextObj.SetActive(myInfo.bRecommand);

        if (myInfo.bRecommand)
            userNameText.transform.localPosition = new Vector3(gmX, userNameText.transform.localPosition.y, 0f);
        else
            userNameText.transform.localPosition = new Vector3(normalX, userNameText.transform.localPosition.y, 0f);
    }
}
