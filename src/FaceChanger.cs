using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 표정 변경. Sits on a model's face renderer; the face slider moves the face texture.
/// </summary>
public class FaceChanger : MonoBehaviour
{
	public static Slider slider;

	Renderer faceRenderer;

	void Awake()
	{
		faceRenderer = GetComponent<Renderer>();
	}

	void Update()
	{
		if (slider == null || faceRenderer == null)
			return;

		faceRenderer.material.mainTextureOffset = new Vector2(0f, slider.value);
	}
}
