/// <summary>
/// Training sounds. PlayUISound takes the index as an int, so these are int constants into
/// AudioBoxMgr.m_PathUISoundClip.
/// </summary>
public class AUDIOBOX_TABLE_UISND_E
{
    public const int TRAINING_COMPLETE = 11;
}
