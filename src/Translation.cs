using UnityEngine;

public class Translation : MonoBehaviour
{
    /// <summary>
    /// Ids of the contents' device notifications; 1 to 4 and 6 up are used as plain numbers.
    /// </summary>
    public enum CONTENTS
    {
        SpreadMagic = 5,
    }

    public TranslationData translationData;
    public eLocalizationType m_LocalizationType;

    public static Translation s_Instance = null;
	// Use this for initialization
	void Start()
    {
	}
	
	// Update is called once per frame
	void Update()
    {
	}

    static public string GetStr(int _iStrID)
    {
        // Unity's bool conversion also treats a destroyed instance as missing, so this branch runs
        // only for a live object.
        if (s_Instance)
        {
            if (s_Instance.translationData)
            {
                return s_Instance.translationData.GetStr(_iStrID , s_Instance.m_LocalizationType);
            }
        }
        else
        {
            return CreateStringTableForEditor().translationData.GetStr(_iStrID, s_Instance.m_LocalizationType);
        }
        // Reached when the instance exists but has no table assigned; callers then get an empty
        // string.
        return (string.Empty);
    }

    static public Translation CreateStringTableForEditor()
    {
        if (s_Instance == null)
        {
            s_Instance = (BundleResources.Load("PlanData/TranslationPrefab") as GameObject).GetComponent<Translation>();
            s_Instance.translationData.ConvertListToDictionary();
        }
        return s_Instance;
    }
}
