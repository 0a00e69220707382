using UnityEngine;

/// <summary>
/// Widens the orthographic size of the camera it sits on when the screen is narrower than the
/// layout's aspect, so the whole layout stays in view. originalSize is the size for the layout's
/// own aspect; UIManager scales effect positions by orthographicSize / originalSize.
/// </summary>
public class OrthoRatioScaler : MonoBehaviour
{
	public float originalSize = 5f;
	public float designWidth = 1366f;
	public float designHeight = 768f;

	void Start()
	{
		float designAspect = designWidth / designHeight;
		float aspect = (float)Screen.width / Screen.height;

		GetComponent<Camera>().orthographicSize = aspect < designAspect ? originalSize * designAspect / aspect : originalSize;
	}
}
