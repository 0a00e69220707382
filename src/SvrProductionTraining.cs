using Locus.NetMessage;

/// <summary>
/// One training slot; Status is 0 finished, 1 training, 2 set up (TRAINING_SCHEDULE_STATUS), and
/// RemainTime is seconds from now.
/// </summary>
public class SvrProductionTraining
{
    [LidParam]
    public int Slot;

    [LidParam]
    public int Grade;

    [LidParam]
    public int HeroId;

    [LidParam]
    public int Point;

    [LidParam]
    public int UsePoint;

    [LidParam]
    public int Status;

    [LidParam]
    public bool LockOpen;

    [LidParam]
    public float RemainTime;

    [LidParam]
    public System.DateTime ProductionTime;
}
