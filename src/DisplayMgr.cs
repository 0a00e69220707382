/*
 * Scrolls a message leftward across the screen a set number of times, then hides itself.
 * SetDisplay puts the text at the right, places a marker from the text's preferred width and
 * starts the scroll. Update steps the text each frame and rewinds it whenever the marker leaves
 * the viewport's left edge.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayMgr : MonoBehaviour {

    public Text disPlayMsg;
    public Camera disPlayCam;
    public RectTransform disPlayRect;
    public RectTransform emptyObj;

    bool bShow = false;
    float fMoveTime = 10;

    int replayCount = 2;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        if( bShow ) {
            // Steps left by fMoveTime each frame from the text's current local x, so the speed is
            // per frame, not per second.
            disPlayRect.anchoredPosition3D = new Vector3( disPlayMsg.transform.localPosition.x - fMoveTime, -110, 0);

            Vector3 v = disPlayCam.WorldToViewportPoint(emptyObj.transform.position);
            // Example: with replay 2, the first exit rewinds to x 2048 and the second exit hides
            // the object.
            if (v.x < 0) {
                replayCount--;
                if(replayCount == 0) {
                    bShow = false;
                    gameObject.SetActive(false);
                } else {
                    disPlayRect.anchoredPosition3D = new Vector3(2048, -110, 0);
                }
            }
        }
	}

    public void SetDisplay(string msg, int replay = 2) {
        disPlayRect.anchoredPosition3D = new Vector3(2048, -110, 0);
        disPlayMsg.text = msg;
        // The marker sits at the text's preferred width minus 683; Update watches its viewport x
        // to tell when a pass is over.
        emptyObj.anchoredPosition3D = new Vector3(disPlayMsg.preferredWidth - 683, 0, 0);
        bShow = true;
        replayCount = replay;
        gameObject.SetActive(true);
    }
}
