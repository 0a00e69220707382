/*
 * Runs a character preview scene. At start it fills a panel with one button per hero that has a
 * prefab path. CharSelected instantiates the chosen model under a viewer anchor, loads its
 * animation clips and builds a reset button plus one button per clip. AniAttack takes a button
 * index, plays that clip and starts any matching skill effect, sound or run particles. Each frame
 * Update lowers the model by the height slider and turns the camera pivot by the drag delta that
 * OnDrag stored: yaw while the left button is held, pitch while the right is held.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SkillMgr : MonoBehaviour, IDragHandler
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it refers to the live instance only while this
    /// component exists.
    /// </summary>
    public static SkillMgr s_Instance = null;
    public GameObject ButtonPanel; // public for inspector control
    public GameObject CharPanel; // public for inspector control
    /// <summary>
    /// Buttons built by InitAniButton for the current character: index 0 is the reset button and
    /// index i+1 plays animList[i].
    /// </summary>
    public List<GameObject> btnList;
    /// <summary>
    /// The current character instance; Update does nothing while it is null.
    /// </summary>
    public GameObject obj; // public for inspector control
    public GameObject viewerObj; // public for inspector control
    public GameObject cameraViewerObj; // public for inspector control
    public GameObject cameraObj; // public for inspector control
    public Slider sliderObj; // public for inspector control
    public Slider faceSliderObj; // public for inspector control
    public bool bToggle;
    public Image imBg;

    /// <summary>
    /// Set by CharSelected from the new model; AniAttack and InitPosition dereference these, so a
    /// character must be selected before either runs.
    /// </summary>
    private RuntimeAnimAdder runAnimObj;
    private CharObj charObj;
    /// <summary>
    /// Clip names returned when the model's clips are loaded; animation button idx values index
    /// into this list.
    /// </summary>
    private List<string> animList;

    /// <summary>
    /// Camera world pose captured by the first OnZoom call and restored by InitPosition.
    /// </summary>
    private Vector3 oriPos = Vector3.zero;
    private Quaternion oriRotate = Quaternion.identity;
    private Vector3 oriCameraPos = Vector3.zero;
    private Quaternion oriCameraRotate = Quaternion.identity;
    /// <summary>
    /// Stays true after the first capture, so later zooms do not overwrite the stored origin.
    /// </summary>
    private bool bPosInit = false;

    public bool bLMouseDown;
    public bool bRMouseDown;
    /// <summary>
    /// Latest drag event from OnDrag; Update applies its delta once and then clears it.
    /// </summary>
    private PointerEventData dragData;
 
    void Awake()
    {
        s_Instance = this;
    }

    void OnDestroy()
    {
        s_Instance = null;
    }

    // Use this for initialization
    void Start()
    {
        // Hands the face slider to FaceChanger through a static field before CharSelected adds any
        // FaceChanger.
        FaceChanger.slider = faceSliderObj;

        // Copies the keys so the loop can index them; heroes with an empty prefab path get no
        // button.
        List<int> keyList = new List<int>(EpicTales.s_Instance.m_protoDataMgr.heroElementDic.Keys);
        for (int i = 0; i < keyList.Count; i++)
        {
            if (string.IsNullOrEmpty(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[keyList[i]].prefabPath))
            {
                continue;
            }
			// Each button carries the hero key in idx and shows the hero name; SetParent with
			// false keeps the prefab's local layout instead of its spawn world position.
			GameObject newButton = Instantiate (BundleResources.Load("Prefabs/UI/CharButton") , this.transform.position , this.transform.rotation) as GameObject;
            BtnClickListener btn = newButton.GetComponent<BtnClickListener>();
            btn.idx = keyList[i];
            btn.text.text = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[keyList[i]].heroName;
            btn.gameObject.transform.SetParent(CharPanel.gameObject.transform, false);
        }
    }

    void Update()
    {
        if (obj == null)
        {
            return;
        }

        // The slider value is a downward offset: with the 0.8 that InitPosition sets, the model
        // sits at local y -0.8, the same height CharSelected gives it.
        obj.gameObject.transform.localPosition = new Vector3(0, -sliderObj.value, 0);

        // While the left button is held, the pivot's yaw grows by the drag's horizontal delta,
        // e.g. a delta.x of 5 turns it 5 degrees; clearing the drag afterwards means each event is
        // applied once.
        if (Input.GetMouseButtonDown(0))
        {
            bLMouseDown = true;

            if (dragData != null)
            {
                cameraViewerObj.gameObject.transform.localEulerAngles = new Vector3(cameraViewerObj.gameObject.transform.localEulerAngles.x, 
                    cameraViewerObj.gameObject.transform.localEulerAngles.y + dragData.delta.x, cameraViewerObj.gameObject.transform.localEulerAngles.z);
            }
            dragData = null;

            if (bLMouseDown && Input.GetMouseButtonUp(0))
            {
                bLMouseDown = false;
            }
        }
        else if (bLMouseDown)
        {
            if (dragData != null)
            {
                cameraViewerObj.gameObject.transform.localEulerAngles = new Vector3(cameraViewerObj.gameObject.transform.localEulerAngles.x,
                    cameraViewerObj.gameObject.transform.localEulerAngles.y + dragData.delta.x, cameraViewerObj.gameObject.transform.localEulerAngles.z);
            }
            dragData = null;
        }

        // Releasing the button clears the flag, so later drags no longer rotate the pivot.
        if (bLMouseDown && Input.GetMouseButtonUp(0))
        {
            bLMouseDown = false;
        }

        // While the right button is held, the pivot pitches about its own x axis by the negated
        // vertical delta, e.g. dragging up by 3 rotates it by -3 degrees.
        if (Input.GetMouseButtonDown(1))
        {
            bRMouseDown = true;

            if (dragData != null)
            {
                cameraViewerObj.gameObject.transform.Rotate (-dragData.delta.y, 0, 0);
            }
            dragData = null;

            if (bRMouseDown && Input.GetMouseButtonUp(1))
            {
                bRMouseDown = false;
            }
        }
        else if (bRMouseDown)
        {
            if (dragData != null)
            {
                cameraViewerObj.gameObject.transform.Rotate (-dragData.delta.y, 0, 0);
            }
            dragData = null;
        }

        if (bRMouseDown && Input.GetMouseButtonUp(1))
        {
            bRMouseDown = false;
        }
    }

    /// <summary>
    /// Rebuilds the animation buttons for the current character and needs animList from
    /// CharSelected. It destroys the old buttons, then adds the reset button with idx -1, then one
    /// button per clip in animList order.
    /// </summary>
    void InitAniButton()
    {
        // Walks backwards so RemoveAt does not shift entries not yet visited; null entries are
        // skipped here and dropped by Clear.
        for (int i = btnList.Count - 1; i >= 0; i--)
        {
            if (btnList[i] == null)
                continue;

            GameObject.Destroy(btnList[i].gameObject);
            btnList.RemoveAt(i);
        }
        btnList.Clear();

		btnList.Add(Instantiate(BundleResources.Load("Prefabs/UI/Button"), this.transform.position, this.transform.rotation) as GameObject);
        BtnClickListener btn = btnList[0].GetComponent<BtnClickListener>();
        btn.idx = -1;
        btn.text.text = "Position Init";
        btn.gameObject.transform.SetParent(ButtonPanel.gameObject.transform, false);

        for (int i = 0; i < animList.Count; i++)
        {
			btnList.Add(Instantiate(BundleResources.Load("Prefabs/UI/Button"), this.transform.position, this.transform.rotation) as GameObject);
            btn = btnList[i + 1].GetComponent<BtnClickListener>();
            btn.idx = i;
            btn.text.text = animList[i];
            btn.gameObject.transform.SetParent(ButtonPanel.gameObject.transform, false);
        }
    }

    /// <summary>
    /// A negative idx comes from the reset button and only restores the view; otherwise idx must be
    /// a valid animList index. The method plays the clip, sets Hp back to 1, and then compares the
    /// clip name with the animation state names to start an effect or a sound.
    /// </summary>
    public void AniAttack(int idx)
    {
        if (idx < 0)
        {
            if (SkillMgr.s_Instance != null)
            {
                SkillMgr.s_Instance.InitPosition();
            }
            return;
        }

		runAnimObj.Play(animList[idx], 0.05f,true);
		charObj.Hp = 1.0f;

        if (animList[idx] == EnumNames.GetName(AnimState.attack))
        {
            charObj.EffectStartProcess(charObj.baseObj.attackSlot);
        }
        else if (animList[idx] == EnumNames.GetName(AnimState.skill_auto1))
        {
            // Only the first skill slot whose state matches fires; if no slot matches, no effect
            // starts.
            for (int i = 0; i < charObj.baseObj.skillSlot.Length; i++)
            {
                if (charObj.baseObj.skillSlot[i].aniState == AnimState.skill_auto1)
                {
                    charObj.EffectStartProcess(charObj.baseObj.skillSlot[i]);
                    break;
                }
            }
        }
        else if (animList[idx] == EnumNames.GetName(AnimState.skill_auto2))
        {
            for (int i = 0; i < charObj.baseObj.skillSlot.Length; i++)
            {
                if (charObj.baseObj.skillSlot[i].aniState == AnimState.skill_auto2)
                {
                    charObj.EffectStartProcess(charObj.baseObj.skillSlot[i]);
                    break;
                }
            }
        }
        else if (animList[idx] == EnumNames.GetName(AnimState.skill_auto3))
        {
            for (int i = 0; i < charObj.baseObj.skillSlot.Length; i++)
            {
                if (charObj.baseObj.skillSlot[i].aniState == AnimState.skill_auto3)
                {
                    charObj.EffectStartProcess(charObj.baseObj.skillSlot[i]);
                    break;
                }
            }
        }
        else if (animList[idx] == EnumNames.GetName(AnimState.skill_active))
        {
            for (int i = 0; i < charObj.baseObj.skillSlot.Length; i++)
            {
                if (charObj.baseObj.skillSlot[i].aniState == AnimState.skill_active)
                {
                    charObj.EffectStartProcess(charObj.baseObj.skillSlot[i]);
                    break;
                }
            }
        }
        else if (animList[idx] == EnumNames.GetName(AnimState.skill_final))
        {
            for (int i = 0; i < charObj.baseObj.skillSlot.Length; i++)
            {
                if (charObj.baseObj.skillSlot[i].aniState == AnimState.skill_final)
                {
                    charObj.EffectStartProcess(charObj.baseObj.skillSlot[i]);
                    break;
                }
            }
        }
        else if (animList[idx] == EnumNames.GetName(AnimState.die))
        {
        }
        else if (animList[idx] == EnumNames.GetName(AnimState.hit))
        {
            if (charObj.m_SoundPlayer != null)
                EpicTales.s_Instance.m_audioBoxMgr.Sound_Hit(charObj.m_SoundPlayer.GetHitSoundClip(), 0);
        }
        else if (animList[idx] == EnumNames.GetName(AnimState.victory))
        {
            if (charObj.m_SoundPlayer != null)
                charObj.m_SoundPlayer.Sound_Victory();
        }

        // Run restarts its particles with looping on, turning the object off and on so they start
        // again from the beginning. Any other clip turns looping off, so emission ends after the
        // current cycle.
        if (animList[idx] == EnumNames.GetName(AnimState.run))
        {
            if (charObj.runParticleSystem)
            {
                charObj.runParticleSystem.gameObject.SetActive(false);
                charObj.runParticleSystem.loop = true;
                charObj.runParticleSystem.gameObject.SetActive(true);
            }
        }
        else
        {
            if (charObj.runParticleSystem)
            {
                charObj.runParticleSystem.loop = false;
            }
        }
    }

    /// <summary>
    /// Replaces the previewed character with the one for idx; if no prototype exists it returns
    /// after destroying the old model.
    /// </summary>
    public void CharSelected(int idx)
    {
        if (obj != null)
        {
            GameObject.Destroy(obj);
        }

        CharObj originObj = EpicTales.s_Instance.m_protoDataMgr.GetCharObj(idx);
        if (originObj == null)
        {
            return;
        }

        // Spawned at the viewer's position with the prototype's rotation, then parented to the
        // viewer and moved to local y -0.8.
        obj = Instantiate(originObj.gameObject, viewerObj.transform.position, originObj.gameObject.transform.rotation) as GameObject;
        obj.gameObject.transform.SetParent(viewerObj.transform);
        obj.gameObject.transform.localPosition = new Vector3(0, -0.8f, 0);
        charObj = obj.gameObject.GetComponent<CharObj>();
        charObj.baseObj = new BaseObj(idx);

        runAnimObj = obj.GetComponent<RuntimeAnimAdder>();
        string aniPath = originObj.gameObject.name;
        // The clip folder name defaults to the prototype object's name unless the component sets
        // its own aniPath. Monsters load from Characters/monster/ and others from
        // Characters/Player/, e.g. an aniPath of X gives Characters/Player/X.
        if (!string.IsNullOrEmpty(charObj.aniPath))
        {
            aniPath = charObj.aniPath;
        }
        if (charObj.baseObj.IsCharType() == eCharType.Monster)
        {
			animList = runAnimObj.AddClipsFromResources("Characters/monster/" + aniPath , aniPath);
        }
        else
        {
			animList = runAnimObj.AddClipsFromResources("Characters/Player/" + aniPath , aniPath); 
        }

        bool bFacePart = false;
        // Only the first skinned mesh whose object name contains face, matched case-sensitively,
        // gets a FaceChanger.
        SkinnedMeshRenderer[] renderers = charObj.gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
        for (int i = 0; i < renderers.Length; i++)
        {
            if (renderers[i].gameObject.name.Contains("face"))
            {
                renderers[i].gameObject.AddComponent<FaceChanger>();
                bFacePart = true;
                break;
            }
        }

        if (!bFacePart)
        {
            // The slider is disabled for a model without a face part and enabled again for one
            // that has it.
            faceSliderObj.interactable = false;
        }
        else
        {
            faceSliderObj.interactable = true;
        }

        charObj.InitSkillEffectPlayer();

        // Order matters: OnZoom(0) captures the camera origin on the first selection without
        // moving the camera. InitPosition then needs that origin plus runAnimObj and charObj, and
        // InitAniButton needs animList.
        OnZoom(0);
        InitPosition();
        InitAniButton();
    }

    public void OnDrag(PointerEventData data)
    {
        // Drags made while exactly two touches are down are not stored, so they never rotate the
        // view.
        if (Input.touchCount == 2)
        {
            return;
        }
        dragData = data;
    }

    public void OnZoom(float delta)
    {
        // Moves the camera along its local z by delta, leaving x and y unchanged.
        cameraObj.transform.localPosition = new Vector3(cameraObj.transform.localPosition.x, cameraObj.transform.localPosition.y, cameraObj.transform.localPosition.z + delta);
        if (!bPosInit)
        {
            bPosInit = true;
            oriPos = cameraObj.transform.position;
            oriRotate = cameraObj.transform.rotation;
        }
    }

    /// <summary>
    /// Needs a selected character. It resets the height slider, model and pivot rotation and the
    /// camera pose, then plays the stand clip and stops the run particles from looping.
    /// </summary>
    public void InitPosition()
    {
        sliderObj.value = 0.8f;
        obj.gameObject.transform.rotation = Quaternion.identity;
        cameraViewerObj.gameObject.transform.rotation = Quaternion.identity;
        cameraObj.transform.position = oriPos;
        cameraObj.transform.rotation = oriRotate;

		runAnimObj.Play (EnumNames.GetName (AnimState.stand), 0.05f, true);

        if (charObj.runParticleSystem)
        {
            charObj.runParticleSystem.loop = false;
        }
    }

    public void OnToggle()
    {
        bToggle = !bToggle;
    }

    public void OnValueChange(Slider sd)
    {
        // Sets the background to a gray with equal channels and full alpha, e.g. a slider value of
        // 0.5 gives mid gray.
        imBg.color = new Color(sd.value, sd.value, sd.value);
    }
}
