/*
 * Shows a downloaded image on kakaoIcon. Refresh runs Init, which shows loadingTexture and clears
 * nowLoading, then starts LoadTexFromWeb. LoadTexFromWeb fetches textureURL with WWW and sets the
 * sprite to the downloaded texture, or to faildTexture on error. nowLoading makes a second
 * LoadTexFromWeb exit at once while one is still marked as running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class UIWebTexture : MonoBehaviour
{
    public Sprite   loadingTexture;
    public Sprite   faildTexture;

    public Image    kakaoIcon;

    public string   textureURL;

    private bool    nowLoading = false;

    void Start()
    {
        Init();
    }

    void Update()
    {

    }

    public void Init()
    {
        kakaoIcon.sprite = loadingTexture;
        nowLoading = false;
    }

    IEnumerator LoadTexFromWeb()
    {
        if(nowLoading == true)
        {
            yield break;
        }

        nowLoading = true;

        // A random query value is appended so repeated loads of the same address request distinct
        // URLs.
        WWW www = new WWW(textureURL + "?t=" + Random.value);

        yield return www;

        if(string.IsNullOrEmpty(www.error))
        {
            Rect rec = new Rect(0, 0, www.texture.width, www.texture.height);
            // The sprite covers the whole texture, with its pivot at the bottom-left corner and
            // 0.01 pixels per unit.
            kakaoIcon.sprite = Sprite.Create(www.texture, rec, Vector2.zero, 0.01f);
            www.Dispose();
        }
        else
        {
            kakaoIcon.sprite = faildTexture;
            www.Dispose();
        }

        nowLoading = false;
    }

    public void Refresh()
    {
        Init();
        StartCoroutine(LoadTexFromWeb());
    }
}
