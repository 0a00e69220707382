/*
 * SettingMenu clears the invite scroller and adds one KakaoFriendCellInfo with a fixed image
 * address, so the list always holds exactly one cell. KakaoFriendCellInfo carries only that url,
 * which is empty by default.
 */
using UnityEngine;

public class KakaoFriendInviteMenu : MonoBehaviour
{
    public ReuseableScroller inviteScoller;

    public void SettingMenu()
    {
        SettingScroller();
    }

    private void SettingScroller()
    {
        inviteScoller.Clear();

        KakaoFriendCellInfo info = new KakaoFriendCellInfo();
        info.url = "https://encrypted-tbn1.gstatic.com/images?q=tbn:ANd9GcRg_I5yPbWrTAoXZjxkhp4rz3mlu8M-rOPfkjByhuBLD11GKoi8nw";
        inviteScoller.Add(info);
    }
}

public class KakaoFriendCellInfo
{
    public string url = string.Empty;
}
