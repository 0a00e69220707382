/*
 * Reveals sText in animText one more character every textTime real seconds after SetText resets
 * it. GetTextFinish tests for the full text, and SetTextFinish skips ahead to it.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextAnimation : MonoBehaviour
{
    public Text animText;
    public float textTime = 0.05f;
    public string sText = string.Empty;

    private float showTextTime;

    private int textLenght;

    private float lastRealTime;

    // Use this for initialization
    void Awake()
    {
    }

    // Use this for initialization
    void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
        showTextTime -= TimeManager.realtimeSinceStartup - lastRealTime;
        lastRealTime = TimeManager.realtimeSinceStartup;

        // The timer is reset rather than carried over, so at most one character appears per frame;
        // a five-character string takes about five ticks.
        if (showTextTime <= 0.0f)
        {
            textLenght ++;
            showTextTime = textTime;

            if(sText.Length >= textLenght)
                animText.text = sText.Substring(0, textLenght);
        }
	}

    public void SetText(string text)
    {
        animText.text = string.Empty;
        // A literal backslash-n in the source text becomes a real line break.
        text = text.Replace("\\n", "\n");
        sText = text;
        textLenght = 0;

        showTextTime = textTime;

        lastRealTime = TimeManager.realtimeSinceStartup;
    }

    public bool GetTextFinish()
    {
        if (sText.Length == animText.text.Length)
            return true;

        return false;
    }

    public void SetTextFinish()
    {
        // The counter is set one short of the length, so the next tick increments it to the full
        // length and shows the whole string.
        textLenght = sText.Length - 1;
    }
}
