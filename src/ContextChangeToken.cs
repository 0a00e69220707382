/// <summary>
/// Lets a side effect run once per context: ChangeContext opens a new context, SetBolckToken
/// closes it until the next change.
/// </summary>
[System.Serializable]
public class ContextChangeToken
{
	private bool isBlocked;

	public void ChangeContext()
	{
		isBlocked = false;
	}

	public bool IsExecute()
	{
		return !isBlocked;
	}

	public void SetBolckToken()
	{
		isBlocked = true;
	}
}
