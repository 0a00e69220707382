/// <summary>
/// Data for one dialogue test cell: its list position and dialogue key.
/// </summary>
public class DialogueTestCellInfo
{
    public int idx;
    public int keyNum;
}
