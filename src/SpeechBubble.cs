/*
 * Shows ms_Msg one message at a time. Setting starts at the first message and shows the backdrop.
 * Each Click advances one message, and a click on the last message hides the backdrop and the
 * bubble.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpeechBubble : MonoBehaviour {
    public Text mt_Text;
    public GameObject mg_Back;
    public string[] ms_Msg;

    private int mi_MsgIndex;

    public void Setting()
    {
        if (ms_Msg.Length > 0 && mt_Text != null)
        {
            mi_MsgIndex = 0;
            mt_Text.text = ms_Msg[mi_MsgIndex];
        }

        mg_Back.SetActive(true);
    }

    public void Click()
    {
        // Without messages or a text field, a click just hides the bubble.
        if (ms_Msg.Length > 0 && mt_Text != null)
        {   
            if (mi_MsgIndex + 1 >= ms_Msg.Length)
            {
                mg_Back.SetActive(false);
                gameObject.SetActive(false);
                return;
            }

            ++mi_MsgIndex;
            mt_Text.text = ms_Msg[mi_MsgIndex];
        }
        else
        {
            mg_Back.SetActive(false);
            gameObject.SetActive(false);
        }
    }
}
