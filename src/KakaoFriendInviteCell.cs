/*
 * Scroller cell that keeps its KakaoFriendCellInfo and points its UIWebTexture at info.url, then
 * calls Refresh to reload that image.
 */
using UnityEngine;
using UnityEngine.UI;

public class KakaoFriendInviteCell : MonoBehaviour
{
    public UIWebTexture webTex;

    private KakaoFriendCellInfo myInfo;

    public void OnVisible(KakaoFriendCellInfo info)
    {
        myInfo = info;
        SettingCell();
    }

    private void SettingCell()
    {
        SettingWebTex();
    }

    private void SettingWebTex()
    {
        webTex.textureURL = myInfo.url;
        webTex.Refresh();
    }
}
