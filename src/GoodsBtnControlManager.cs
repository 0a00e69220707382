/*
 * Shows or hides a modal image; Awake stores the latest instance in a static field so other code
 * can reach it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoodsBtnControlManager : MonoBehaviour {
    static public GoodsBtnControlManager sInstance;

    public Image goodsModalImage;

    void Awake()
    {
        sInstance = this;
    }

    public void OnModalImage()
    {
        goodsModalImage.gameObject.SetActive(true);
    }

    public void OffModalImgae()
    {
        goodsModalImage.gameObject.SetActive(false);
    }
}
