using UnityEngine;

/// <summary>
/// The pointer the battle tutorial puts over the character its finishing skill should hit. It
/// follows the character on the UI camera, as the HUD labels do; with no target it stays where it
/// is.
/// </summary>
public class TutorialTarget : MonoBehaviour
{
	public Camera m_UICamera;

	CharObj m_Target;

	public void SetTarget(CharObj target)
	{
		m_Target = target;
	}

	void LateUpdate()
	{
		if (m_Target == null)
			return;

		Vector3 a = Camera.main.WorldToViewportPoint(m_Target.transform.position);
		a.z = 0f;
		transform.position = m_UICamera.ViewportToWorldPoint(a);
	}
}
