/*
 * Drives a two-page horizontal main-menu scroll by moving one chosen layer between x = 0 (page 0)
 * and a negative limit (page 1), then derives every visual from that layer's x. Awake picks the
 * layer and its limit. Start restores the saved page. Each Update clamps the layer, handles mouse
 * release and refreshes clouds, sunshine and particles. Each LateUpdate parallaxes the other
 * layers, fades the top image and passes progress and page index to MainMenuCharManager. Two
 * coroutines share bMoveScroll and bChangeDir: SetScroll eases to the other page and can be
 * reversed mid-flight, and ReturnScroll snaps back to the current one.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MainMenuScrollManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently awakened instance is the one other scripts reach.
    /// </summary>
    public static MainMenuScrollManager sInstance = null;
    /// <summary>
    /// Only Mid and Bot assign targetTrans and targetMaxPosX in Awake.
    /// </summary>
    public ScrollTarget_E scrollTarget;
    public Transform topTrans;
    public Transform midTrans;
    public Transform botTrans;
    public RectTransform[] topImageTrans;
    public RectTransform[] midImageTrans;
    public RectTransform[] botImageTrans;
    public UnityEngine.UI.ScrollRect myScrollRect;
    public GameObject mainEffect;
    public GameObject leftObj;
    public GameObject rightObj;
    public Transform effectScrollTrans;
    public MeshRenderer leftCloudMat;
    public MeshRenderer rightCloudMat;
    public MeshRenderer sunshine;
    public ParticleSystem leftPs;
    public ParticleSystem rightPs;
    /// <summary>
    /// Percent of the full scroll range a drag must cover before release changes page.
    /// </summary>
    public int scrollRatio = 10;
    /// <summary>
    /// Widens the top image's fade range beyond 0..1 at both ends; see ImagesPosUpdate.
    /// </summary>
    public float lerpNum = 0.7f;
    /// <summary>
    /// Snap tolerance in local units: within this distance of a page anchor the easing loops jump
    /// exactly onto it.
    /// </summary>
    private float errorNum = 1;

    private Image topImage0;
    private Transform targetTrans;
    /// <summary>
    /// Negative x of page 1; the scrolled layer is kept within [targetMaxPosX, 0].
    /// </summary>
    [HideInInspector]
    public float targetMaxPosX;
    /// <summary>
    /// Page (0 or 1) the layer rests on or is leaving; SetScroll flips it only after a leg ends.
    /// </summary>
    int currentIndex = 0;
    /// <summary>
    /// True while SetScroll or ReturnScroll runs; makes a release steer the running move instead of
    /// starting a new one.
    /// </summary>
    bool bMoveScroll;
    /// <summary>
    /// Raised by a release during a move; SetScroll consumes it to abandon its current leg.
    /// </summary>
    bool bChangeDir;
    /// <summary>
    /// Page the characters should head to; SetScroll changes it at the start of a move, before the
    /// layer arrives.
    /// </summary>
    int currentScrollIndex = 0;
    Vector3 prevPos;

    void Awake()
    {
        sInstance = this;
        switch (scrollTarget)
        {
            case ScrollTarget_E.Mid:
                targetTrans = midTrans;
                // Range is the width beyond one 1366-wide screen, doubled, plus 1366: width 2000
                // gives 634*2+1366 = 2634, negated to -2634 below.
                targetMaxPosX = ((midImageTrans[0].rect.width - 1366) * 2) + 1366;
                break;
            case ScrollTarget_E.Bot:
                targetTrans = botTrans;
                targetMaxPosX = ((botImageTrans[0].rect.width - 1366) * 2) + 1366;
                break;
        }
        targetMaxPosX *= -1;
        topImage0 = topImageTrans[0].gameObject.GetComponent<Image>();
        // Runs once before the first Update so the effect objects match the starting position when
        // mainEffect is shown.
        EffectProccess();

        mainEffect.SetActive(true);
    }

    void Start()
    {
        currentScrollIndex = currentIndex = EpicTales.s_Instance.mainMenuScrollIndex;
        // Index values other than 0 or 1 leave the layer where it is.
        SetFirstScrollPos();
    }
	
    void Update()
    {
        CheckMyPos();
        UpdateScroll();
        EffectProccess();
    }

    void LateUpdate()
    {
        ImagesPosUpdate();
        FPSMoveDist();
        MainMenuCharMoveOrder();
		
    }

    void EffectProccess()
    {
        // Maps x = 0 to 0 and x = targetMaxPosX to 1; with limit -2634 and x = -1317, 1 -
        // 1317/2634 = 0.5.
        float fadeProgress = 1.0f - ((System.Math.Abs(targetMaxPosX) + targetTrans.gameObject.transform.localPosition.x) / System.Math.Abs(targetMaxPosX));

        // Taken before the clamp, so the effect offset follows x even outside the range.
        float posX = - fadeProgress * 5.25f;

        fadeProgress = Mathf.Clamp(fadeProgress, 0.0f, 1.0f);
        leftCloudMat.materials[0].SetFloat("_fade", 1 - fadeProgress);
        rightCloudMat.materials[0].SetFloat("_fade", 1 - fadeProgress);

        effectScrollTrans.localPosition = new Vector3(posX, effectScrollTrans.localPosition.y, effectScrollTrans.localPosition.z);

        // Scales the RGB of a fixed tint by the remaining fade and keeps the material's current
        // alpha.
        sunshine.materials[0].SetColor("_TintColor", new Color(50 / 255.0f * (1 - fadeProgress), 44 / 255.0f * (1 - fadeProgress), 33 / 255.0f * (1 - fadeProgress), sunshine.materials[0].GetColor("_TintColor").a));

        // Left particles fade out and right particles fade in as red; both start with zero alpha.
        leftPs.startColor = new Color(255 / 255.0f * (1 - fadeProgress), 250 / 255.0f * (1 - fadeProgress), 212 / 255.0f * (1 - fadeProgress), 0 / 255.0f);
        rightPs.startColor = new Color(255 / 255.0f * fadeProgress, 0 / 255.0f * fadeProgress, 0 / 255.0f * fadeProgress, 0 / 255.0f);
    }

    void SetFirstScrollPos()
    {
        switch (currentIndex)
        {
            case 0:
                targetTrans.gameObject.transform.localPosition = new Vector3(
                    0,
                    targetTrans.gameObject.transform.localPosition.y,
                    targetTrans.gameObject.transform.localPosition.z);
                break;
            case 1:
                targetTrans.gameObject.transform.localPosition = new Vector3(
                    targetMaxPosX,
                    targetTrans.gameObject.transform.localPosition.y,
                    targetTrans.gameObject.transform.localPosition.z);
                break;
        }
    }

    void MainMenuCharMoveOrder()
    {
        MainMenuCharManager.sInstance.CharMoveUpdate(currentScrollIndex);
    }

    void FPSMoveDist()
    {
        // Same progress as EffectProccess scaled to 0..100 and unclamped: x = -1317 of -2634 gives
        // 50.
        float percent = 100 -((System.Math.Abs(targetMaxPosX) + targetTrans.gameObject.transform.localPosition.x) / System.Math.Abs(targetMaxPosX) * 100);
        MainMenuCharManager.sInstance.MoveCam(percent);
    }

    void CheckMyPos()
    {       
        // Pins drags and overshoots to the page range before UpdateScroll reads the position.
        if (targetTrans.gameObject.transform.localPosition.x < targetMaxPosX)
        {
            targetTrans.gameObject.transform.localPosition = new Vector3(
                targetMaxPosX,
                targetTrans.gameObject.transform.localPosition.y,
                targetTrans.gameObject.transform.localPosition.z);
        }

        if (targetTrans.gameObject.transform.localPosition.x > 0)
        {
            targetTrans.gameObject.transform.localPosition = new Vector3(
                0,
                targetTrans.gameObject.transform.localPosition.y,
                targetTrans.gameObject.transform.localPosition.z);
        }
    }

    void UpdateScroll()
    {
        // Press position is kept so a release can be told apart from a tap.
        if( Input.GetMouseButtonDown(0) )
            prevPos = Input.mousePosition;

        if (Input.GetMouseButtonUp(0))
        {
            float dist = Vector3.Distance(prevPos, Input.mousePosition);
            // Releases within 5 pixels of the press count as taps and change nothing.
            if (dist < 5.0f)
                return;

            // Distance past the current page needed to switch: limit -2634 with scrollRatio 10
            // gives 263.4.
            float offsetV = System.Math.Abs(targetMaxPosX) / 100 * scrollRatio;

            if (bMoveScroll)
            {
                // A move is running: update the index when past the threshold and raise
                // bChangeDir; SetScroll reacts by heading back the other way, while ReturnScroll
                // ignores the flag and clears it on finishing.
                switch (currentIndex)
                {
                    case 0:
                        if (targetTrans.gameObject.transform.localPosition.x <= -offsetV)
                        {
                            currentIndex = 1;
                        }
                        break;
                    case 1:
                        if (targetTrans.gameObject.transform.localPosition.x >= targetMaxPosX + offsetV)
                        {
                            currentIndex = 0;
                        }
                        break;
                }
                bChangeDir = true;
            }
            else
            {
                switch (currentIndex)
                {
                    case 0:
                        // Page 0 needs x at or left of -offsetV; page 1 needs x at or right of
                        // targetMaxPosX + offsetV.
                        if (targetTrans.gameObject.transform.localPosition.x <= -offsetV)
                        {
                            StartCoroutine(SetScroll());
                        }
                        else
                        {
                            StartCoroutine(ReturnScroll());
                        }
                        break;
                    case 1:	
                        if (targetTrans.gameObject.transform.localPosition.x >= targetMaxPosX + offsetV)
                        {
                            StartCoroutine(SetScroll());
                        }
                        else
                        {
                            StartCoroutine(ReturnScroll());
                        }
                        break;
                }
            }
        }
    }

    IEnumerator ReturnScroll()
    {
        bMoveScroll = true;
        // Input is cut off from the scroll view for the whole return so dragging cannot fight the
        // easing.
        myScrollRect.enabled = false;

        // SmoothDamp carries this velocity across frames; 0.1 is the approximate time to reach the
        // anchor.
        Vector3 velocity = Vector3.zero;
        switch (currentIndex)
        {
            case 0:
                while (true)
                {
                    targetTrans.gameObject.transform.localPosition = Vector3.SmoothDamp(
                        targetTrans.transform.localPosition,
                        new Vector3(
                            0,
                            targetTrans.gameObject.transform.localPosition.y,
                            targetTrans.gameObject.transform.localPosition.z),
                            ref velocity,
                            0.1f
                    );

                    // Easing only approaches its target, so the loop ends by snapping once within
                    // errorNum.
                    if (targetTrans.gameObject.transform.localPosition.x >= -errorNum)
                    {
                        targetTrans.gameObject.transform.localPosition = new Vector3(
                            0,
                            targetTrans.gameObject.transform.localPosition.y,
                            targetTrans.gameObject.transform.localPosition.z);
                        break;
                    }
                    yield return null;
                }
                break;
            case 1:
                while (true)
                {
                    targetTrans.gameObject.transform.localPosition = Vector3.SmoothDamp(
                        targetTrans.transform.localPosition,
                        new Vector3(
                            targetMaxPosX,
                            targetTrans.gameObject.transform.localPosition.y,
                            targetTrans.gameObject.transform.localPosition.z),
                            ref velocity,
                            0.1f
                    );

                    if (targetTrans.gameObject.transform.localPosition.x <= targetMaxPosX + errorNum)
                    {
                        targetTrans.gameObject.transform.localPosition = new Vector3(
                            targetMaxPosX,
                            targetTrans.gameObject.transform.localPosition.y,
                            targetTrans.gameObject.transform.localPosition.z);
                        break;
                    }
                    yield return null;
                }
                break;
        }

        // Clearing bChangeDir stops a release made during the return from cancelling a later
        // SetScroll.
        bMoveScroll = false;
        bChangeDir = false;
        myScrollRect.enabled = true;
    }

    IEnumerator SetScroll()
    {
        // The scroll view stays enabled here, so the user can drag and release during the move to
        // reverse it.
        bMoveScroll = true;

        bool bArrive = false;

        // Each pass of this loop is one leg toward the page opposite currentIndex; a reversal ends
        // a leg early and the next pass heads the other way.
        while (true)
        {
            // Fresh velocity per leg so a reversal starts from rest instead of carrying the old
            // direction.
            Vector3 velocity = Vector3.zero;
            switch (currentIndex)
            {
                case 0:
                    MainMenuCharManager.sInstance.bAllMoveOK = false;
                    // Characters get the destination page now through MainMenuCharMoveOrder, while
                    // the layer is still moving.
                    currentScrollIndex = 1;
                    MainMenuCharManager.sInstance.OffCharTrainEff();
                    while (true)
                    {
                        // A release during the move ends this leg; currentIndex still flips below,
                        // so the next pass eases toward the page just left.
                        if (bChangeDir)
                        {
                            bChangeDir = false;
                            break;
                        }

                        targetTrans.gameObject.transform.localPosition = Vector3.SmoothDamp(
                            targetTrans.transform.localPosition,
                            new Vector3(
                                targetMaxPosX,
                                targetTrans.gameObject.transform.localPosition.y,
                                targetTrans.gameObject.transform.localPosition.z),
                                ref velocity,
                                0.1f
                        );

                        if (targetTrans.gameObject.transform.localPosition.x <= targetMaxPosX + errorNum)
                        {
                            targetTrans.gameObject.transform.localPosition = new Vector3(
                                targetMaxPosX,
                                targetTrans.gameObject.transform.localPosition.y,
                                targetTrans.gameObject.transform.localPosition.z);
                            bArrive = true;
                            break;
                        }
                        yield return null;
                    }
                    // Set after the leg whether it arrived or was reversed, which is what turns
                    // the next leg around.
                    currentIndex = 1;
                    break;

                case 1:
                    MainMenuCharManager.sInstance.bAllMoveOK = false;
                    currentScrollIndex = 0;
                    MainMenuCharManager.sInstance.OffCharTrainEff();
                    while (true)
                    {
                        if (bChangeDir)
                        {
                            bChangeDir = false;
                            break;
                        }
                        targetTrans.gameObject.transform.localPosition = Vector3.SmoothDamp(
                            targetTrans.transform.localPosition,
                            new Vector3(
                                0,
                                targetTrans.gameObject.transform.localPosition.y,
                                targetTrans.gameObject.transform.localPosition.z),
                                ref velocity,
                                0.1f
                        );

                        if (targetTrans.gameObject.transform.localPosition.x >= -errorNum)
                        {
                            targetTrans.gameObject.transform.localPosition = new Vector3(
                                0,
                                targetTrans.gameObject.transform.localPosition.y,
                                targetTrans.gameObject.transform.localPosition.z);
                            bArrive = true;
                            break;
                        }
                        yield return null;
                    }
                    currentIndex = 0;
                    break;
            }

            // Only a completed arrival ends the move; a reversed leg loops for another leg.
            if( bArrive )
                break;

            yield return null;
        }

        // Stored so Start restores this page the next time the menu loads.
        EpicTales.s_Instance.mainMenuScrollIndex = currentIndex;

        bMoveScroll = false;
    }

    void ImagesPosUpdate()
    {
        // Same 0..100 progress as FPSMoveDist, from the target layer's x.
        float percent = 100 - ((System.Math.Abs(targetMaxPosX) + targetTrans.gameObject.transform.localPosition.x) / System.Math.Abs(targetMaxPosX) * 100);

        switch (scrollTarget)
        {
            case ScrollTarget_E.Mid:		// Mid <- Top
                {
                    float topWidth = 409.8f;
                    // Top layer moves left by up to 409.8 units: at 50 percent it sits at -204.9.
                    float topImgPos = topWidth / 100 * percent;
                    topTrans.transform.localPosition = new Vector3(
                        -topImgPos,
                        topTrans.transform.localPosition.y,
                        topTrans.transform.localPosition.z);

                    // Mathf.Lerp clamps its t, so factor runs from -lerpNum to 1 + lerpNum; with
                    // 0.7 the alpha 1 - factor is 1.7 at 0, 0.5 at 50 and -0.7 at 100, passing 1
                    // near 29 percent and 0 near 71 percent.
                    float factor = Mathf.Lerp(-lerpNum, 1.0f + lerpNum, percent * 0.01f);

                    topImage0 = (Image)topImageTrans[0].GetComponent<Image>();
                    topImage0.color = new Color(topImage0.color.r, topImage0.color.g, topImage0.color.b, (1.0f - factor));

                    // The non-target layer moves by its own range, from the same formula as
                    // targetMaxPosX, so each layer reaches its end at the same progress.
                    float botWidth = (((botImageTrans[0].rect.width - 1366) * 2) + 1366);
                    float botImgPos = botWidth / 100 * percent;
                    botTrans.transform.localPosition = new Vector3(
                        -botImgPos,
                        botTrans.transform.localPosition.y,
                        botTrans.transform.localPosition.z);
                }
                break;
            case ScrollTarget_E.Bot:		// Bot <- Top
                {
                    float topWidth = 409.8f;
                    float topImgPos = topWidth / 100 * percent;
                    topTrans.transform.localPosition = new Vector3(
                        -topImgPos,
                        topTrans.transform.localPosition.y,
                        topTrans.transform.localPosition.z);

                    float factor = Mathf.Lerp(-lerpNum, 1.0f + lerpNum, percent * 0.01f);

                    topImage0 = (Image)topImageTrans[0].GetComponent<Image>();
                    topImage0.color = new Color( topImage0.color.r, topImage0.color.g, topImage0.color.b, (1.0f - factor) );

                    // Mirror of the Mid case with the middle layer as the non-target layer.
                    float midWidth = (((midImageTrans[0].rect.width - 1366) * 2) + 1366);
                    float midImgPos = midWidth / 100 * percent;
                    midTrans.transform.localPosition = new Vector3(
                        -midImgPos,
                        midTrans.transform.localPosition.y,
                        midTrans.transform.localPosition.z);
                }
                break;
        }
    }
}
