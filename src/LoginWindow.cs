/*
 * Start must run before StartLogin so grp is set. The coroutine locks input for one second, logs
 * the entered id, then unlocks.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoginWindow : MonoBehaviour
{
    public InputField idInput;
    public InputField pwInput;
    CanvasGroup grp;

    void Start()
    {
        grp = GetComponent<CanvasGroup>();
    }

    public void StartLogin()
    {
        StartCoroutine(TryLogin());
    }

    IEnumerator TryLogin()
    {
        grp.interactable = false;
        yield return new WaitForSeconds(1f);
        DBG.Log(idInput.text);
        grp.interactable = true;
    }

}
