using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The string table asset behind Translation. strList holds, for each string id, its text in
/// every language in eLocalizationType order; ConvertListToDictionary indexes it by id once it
/// is loaded, and GetStr reads from that index.
/// </summary>
public class TranslationData : ScriptableObject
{
    [System.Serializable]
    public class TranslationElement
    {
        public int iStrID;
        public List<string> strList = new List<string>();
    }

    public List<TranslationElement> translationList = new List<TranslationElement>();

    private Dictionary<int, TranslationElement> m_TranslationDic = new Dictionary<int, TranslationElement>();

    public void ConvertListToDictionary()
    {
        m_TranslationDic.Clear();
        for (int i = 0; i < translationList.Count; i++)
        {
            m_TranslationDic[translationList[i].iStrID] = translationList[i];
        }
    }

    /// <summary>
    /// An unknown id, or a language the entry has no text for, gives an empty string.
    /// </summary>
    public string GetStr(int _iStrID, eLocalizationType _LocalizationType)
    {
        TranslationElement element;
        if (m_TranslationDic.TryGetValue(_iStrID, out element))
        {
            int lang = (int)_LocalizationType;
            if (lang >= 0 && lang < element.strList.Count)
            {
                return element.strList[lang];
            }
        }
        return string.Empty;
    }
}
