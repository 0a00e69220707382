using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Invite tab. Its only action hands off to LanberexService.SendGeneralShare.
/// </summary>
public class FriendInviteMenu : MonoBehaviour
{
    public void ClickPromotionBtn()
    {
        LanberexService.SendGeneralShare();
    }
}
