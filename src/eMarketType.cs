/// <summary>
/// 마켓 정보
/// </summary>
public enum eMarketType
{
    /// <summary>
    /// Editor is 0, so a field with no store set reads as Editor.
    /// </summary>
    Editor,
    PlayStore,
    AppStore,
    CultureLand,
    OneStore,
    KakaoPlayStore
}
