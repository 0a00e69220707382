/*
 * Text component that fills itself from Translation by string table id and refills when the static
 * Language setter raises OnChangeLanguage. Each component subscribes in OnEnable and unsubscribes
 * in OnDisable; an id of -1 leaves the text untouched.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/LocalizedText")]
public class LocalizedText : Text
{	[SerializeField]
	protected int m_StringTableId = -1;

	public delegate void ChangeLanguageDelegate();
	public static event ChangeLanguageDelegate OnChangeLanguage;

	private static string _language = "KOREAN_0";
	public static string Language
	{
		get { return _language; }
		set {
			_language = value;
			if(OnChangeLanguage != null)
			{
				OnChangeLanguage();
			}
		}
	}

	protected void OnLanguageChanged()
	{
		if (Application.isPlaying && m_StringTableId != -1)
		{
			UpdateString(m_StringTableId, Language);
		}
	}

	public void UpdateString(int stringTableId, string langCode)
	{
		// Reads the m_StringTableId field; neither argument is used.
		if(m_StringTableId >= 0)
		{
			this.text = Translation.GetStr(m_StringTableId);
		}
	}

	protected override void OnDisable()
	{
		OnChangeLanguage -= OnLanguageChanged;

		base.OnDisable();
	}

	protected override void OnEnable()
	{
		if (!Application.isPlaying)
		{
			Translation.CreateStringTableForEditor();
		}

		OnChangeLanguage += OnLanguageChanged;

		if (m_StringTableId != -1)
		{
			UpdateString(m_StringTableId, LocalizedText.Language);
		}

		base.OnEnable();
	}
}
