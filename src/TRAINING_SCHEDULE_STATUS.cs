/// <summary>
/// Status of a training slot as the server stores it (TrainingSlotInfo.status): 0 is finished
/// and 2 is set up but not started; 1, training, is the one in between.
/// </summary>
public enum TRAINING_SCHEDULE_STATUS
{
    COMPLETE = 0,
    READY = 2,
}
