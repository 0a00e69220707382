/*
 * SettingMenu clears the scroller and adds one KakaoFriendCellInfo with a fixed image address, so
 * the list shows exactly one cell.
 */
using UnityEngine;

public class KakaoFriendMenu : MonoBehaviour
{
    public ReuseableScroller scroller;

    public void SettingMenu()
    {
        SettingScroller();
    }

    private void SettingScroller()
    {
        scroller.Clear();

        KakaoFriendCellInfo info = new KakaoFriendCellInfo();
        info.url = "https://encrypted-tbn1.gstatic.com/images?q=tbn:ANd9GcRg_I5yPbWrTAoXZjxkhp4rz3mlu8M-rOPfkjByhuBLD11GKoi8nw";
        scroller.Add(info);
    }
}
