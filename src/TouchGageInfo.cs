/// <summary>
/// Groups one layout of touch gages with the background shown while they run.
/// </summary>
public class TouchGageInfo : UnityEngine.MonoBehaviour
{
	/** 터치 게이지 리스트 */
	public System.Collections.Generic.List<TouchGage> touchGageList;
	public UnityEngine.GameObject bg;

	private void Start()
	{

	}

	private void Update()
	{

	}
}
