/// <summary>
/// 게시물 한 개 (영웅 게시판, 길드 게시판, 고객센터), as the board web server sends it. id is the
/// writer's player id; recom counts its recommendations.
/// </summary>
public class Board
{
    public long serNo;
    public long id;
    public string userName = string.Empty;
    public string body = string.Empty;
    public int recom;
}
