// Stand-in for the Unity engine: Camera, Ray and CanvasGroup. Nothing is drawn: a camera keeps its
// settings and projects to plain values; Camera.main is the enabled camera tagged "MainCamera".
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Ray
	{
	}

	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;

		public float orthographicSize { get; set; } = 5f;

		public float depth { get; set; }

		public int cullingMask { get; set; } = -1;

		public int pixelWidth
		{
			get { return Screen.width; }
		}

		public static Camera main
		{
			get
			{
				foreach (Camera camera in allCameras)
				{
					if (camera.CompareTag("MainCamera"))
						return camera;
				}
				return null;
			}
		}

		public static Camera[] allCameras
		{
			get
			{
				List<Camera> list = new List<Camera>();
				foreach (Camera camera in FindObjectsOfType<Camera>())
				{
					if (camera.isActiveAndEnabled)
						list.Add(camera);
				}
				return list.ToArray();
			}
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			return Vector3.zero;
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			return transform.position;
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray();
		}
	}

	public class CanvasGroup : Component
	{
		public float alpha { get; set; } = 1f;

		public bool interactable { get; set; } = true;

		public bool blocksRaycasts { get; set; } = true;
	}
}
