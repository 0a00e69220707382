// Stand-in for the Unity engine: Material, Shader and Font. A material keeps the values set on it; nothing
// is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Shader.Find always makes a new shader with the given name, unlike Unity, which returns null
	/// for an unknown name.
	/// </summary>
	public class Shader : Object
	{
		public static Shader Find(string name)
		{
			Shader shader = new Shader();
			shader.name = name;
			return shader;
		}
	}

	public class Font : Object
	{
	}

	public class Material : Object
	{
		Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
		Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();
		Dictionary<string, Vector2> m_Scales = new Dictionary<string, Vector2>();

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Material(Material source)
		{
			if (source == null)
				return;
			name = source.name;
			shader = source.shader;
			mainTexture = source.mainTexture;
			m_Floats = new Dictionary<string, float>(source.m_Floats);
			m_Colors = new Dictionary<string, Color>(source.m_Colors);
			m_Offsets = new Dictionary<string, Vector2>(source.m_Offsets);
			m_Scales = new Dictionary<string, Vector2>(source.m_Scales);
		}

		public Shader shader { get; set; }

		public Texture mainTexture { get; set; }

		public Vector2 mainTextureOffset
		{
			get { return GetTextureOffset("_MainTex"); }
			set { SetTextureOffset("_MainTex", value); }
		}

		public Vector2 mainTextureScale
		{
			get { return GetTextureScale("_MainTex"); }
			set { SetTextureScale("_MainTex", value); }
		}

		/// <summary>
		/// True only for names set through SetFloat, SetInt or SetColor, unlike Unity, which asks
		/// the shader.
		/// </summary>
		public bool HasProperty(string name)
		{
			return m_Floats.ContainsKey(name) || m_Colors.ContainsKey(name);
		}

		public void SetFloat(string name, float value)
		{
			m_Floats[name] = value;
		}

		public float GetFloat(string name)
		{
			float value;
			return m_Floats.TryGetValue(name, out value) ? value : 0f;
		}

		public void SetInt(string name, int value)
		{
			m_Floats[name] = value;
		}

		public void SetColor(string name, Color value)
		{
			m_Colors[name] = value;
		}

		public Color GetColor(string name)
		{
			Color value;
			return m_Colors.TryGetValue(name, out value) ? value : Color.clear;
		}

		public void SetTextureOffset(string name, Vector2 value)
		{
			m_Offsets[name] = value;
		}

		public Vector2 GetTextureOffset(string name)
		{
			Vector2 value;
			return m_Offsets.TryGetValue(name, out value) ? value : Vector2.zero;
		}

		public void SetTextureScale(string name, Vector2 value)
		{
			m_Scales[name] = value;
		}

		public Vector2 GetTextureScale(string name)
		{
			Vector2 value;
			return m_Scales.TryGetValue(name, out value) ? value : Vector2.one;
		}
	}
}
