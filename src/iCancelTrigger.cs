/// <summary>
/// A single cancel-state check that returns a bool, given the bIsNew flag.
/// </summary>
public interface iCancelTrigger
{
    bool CheckCancelState(bool bIsNew);
}
