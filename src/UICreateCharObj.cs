/*
 * Shows one hero model at a time in a UI preview and caches each instantiated model by vnum, so
 * switching back to a hero reuses its model. Setting picks the hero and starts the CreateCharacter
 * coroutine, which builds or reactivates the model, turns it 180 degrees and starts the victory
 * animation. Heroes 207 and 2207 also bring a second object, cached under 1207. Update counts down
 * the clip length returned by Play and switches back to stand_pose when it runs out. OnDisable
 * destroys every cached model.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;


public class UICreateCharObj : MonoBehaviour {
    HeroElement m_HeroElement;
    CharObj m_CharObj = null;
    RuntimeAnimAdder m_runAnimObj = null;
    GameObject mg_HeroObj = null;

    CharObj m_EmilyCharObj = null;
    RuntimeAnimAdder m_runAnimEmilyObj = null;
    GameObject mg_EmilyObj = null;

    /// <summary>
    /// Vnum of the requested hero; -1 means none, and OnDisable sets it back to -1.
    /// </summary>
    public int mi_SelectHero = -1;
    /// <summary>
    /// Vnum whose model is currently shown. OffHeroObject uses it to hide that model when a
    /// different hero is selected.
    /// </summary>
    int mi_NowShowHero = -1;

    /// <summary>
    /// mf_AniTime holds the clip length returned by Play, mf_AniFrame the time counted so far, and
    /// mb_AniState whether a clip is running. The mf_Emily and mb_Emily fields do the same for the
    /// 1207 object.
    /// </summary>
    float mf_AniTime = 0.0f;
    float mf_AniFrame = 0.0f;
    bool mb_AniState = false;

    float mf_EmilyAniTime = 0.0f;
    float mf_EmilyAniFrame = 0.0f;
    bool mb_EmilyAniState = false;

    /// <summary>
    /// mb_VictoryState is true when Setting switched to a different hero. It makes VictroyAni play
    /// victory right away instead of first requiring stand_pose.
    /// </summary>
    bool mb_NoVictoryAni = false;
    bool mb_VictoryState = false;
    bool mb_EmilyVictoryState = false;

    Vector3 mv3_Pos;

    /// <summary>
    /// Model cache keyed by vnum. CreateCharacter caps it at 20 entries, and the 1207 object is
    /// never evicted.
    /// </summary>
    Dictionary<int, GameObject> m_HeroObjectDic = new Dictionary<int, GameObject>();
    /// <summary>
    /// Animations that RandomAni picks from; the list is cleared at the start of every
    /// CreateCharacter run.
    /// </summary>
    List<AnimState> mlst_HeroUseSkillAni = new List<AnimState>();

    /// <summary>
    /// Only heroVnum &gt; 0 selects a hero; the default -1 just stores pos and the flag. Selecting
    /// the current hero again keeps its model and clears the victory state, while a different hero
    /// hides the old model first.
    /// </summary>
    public void Setting(Vector3 pos, int heroVnum = -1, bool noVictoryAni = false) {
        mb_NoVictoryAni = noVictoryAni;
        mv3_Pos = pos;
        if (heroVnum > 0) {
            if (mi_SelectHero == heroVnum) {
                mb_VictoryState = false;
            } else {
                OffHeroObject();
                mb_VictoryState = true;
            }

            // The 1207 object's victory state follows the hero's only for 207 and 2207.
            if (heroVnum == 207 || heroVnum == 2207) {
                mb_EmilyVictoryState = mb_VictoryState;
            }

            // mi_SelectHero is updated before the lookup, so an unknown vnum still changes the
            // selection after the old model has been hidden.
            mi_SelectHero = heroVnum;
            if (!EpicTales.s_Instance.m_protoDataMgr.heroElementDic.ContainsKey(heroVnum)) {
                DBG.Log(heroVnum);
                return;
            }

            m_HeroElement = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[heroVnum];
            StartCoroutine("CreateCharacter");
        }
    }

    void OffHeroObject() {
        if (mi_NowShowHero > 0 && m_HeroObjectDic.ContainsKey(mi_NowShowHero)) {
            m_HeroObjectDic[mi_NowShowHero].SetActive(false);

            // Both heroes share the 1207 object, so it is hidden with either one. The indexer
            // expects a 1207 entry, which CreateCharacter adds for both heroes.
            if (mi_NowShowHero == 207 || mi_NowShowHero == 2207) {
                m_HeroObjectDic[1207].SetActive(false);
            }
        }
    }

    void OnDisable() {
        // Keys are copied to a list before the loop, and the dictionary is cleared only after
        // every object has been destroyed.
        List<int> keys = new List<int>();
        keys.AddRange(m_HeroObjectDic.Keys);
        for(int i = 0; i < keys.Count; i++) {
            GameObject go = m_HeroObjectDic[keys[i]];
            GameObject.Destroy(go);
        }

        // Resetting to -1 makes the next Setting count as a new hero, so victory plays.
        // mi_NowShowHero is kept, but OffHeroObject's ContainsKey check finds nothing in the
        // emptied cache.
        mi_SelectHero = -1;
        m_HeroObjectDic.Clear();

        this.m_runAnimObj = null;
        this.m_CharObj = null;
        this.mg_HeroObj = null;

        this.m_runAnimEmilyObj = null;
        this.m_EmilyCharObj = null;
        this.mg_EmilyObj = null;

        if(EpicTales.s_Instance != null)
            EpicTales.s_Instance.StartCoroutine(EpicTales.s_Instance.CleanUp());
    }

    public CharObj getNowHeroObj() {
        return m_CharObj;
    }

    IEnumerator CreateCharacter() {
        mlst_HeroUseSkillAni.Clear();
        if (m_HeroObjectDic.ContainsKey(mi_SelectHero) == false) {
            // Once the cache holds 20 objects, one entry is evicted. The loop breaks right after
            // Remove, which keeps the enumerator from being used after the dictionary changes. The
            // entry removed is the first one the enumeration yields, other than the companion.
            if(m_HeroObjectDic.Count >= 20) {
                foreach(KeyValuePair<int, GameObject> obj in m_HeroObjectDic) {
                    if (obj.Key == 1207)
                        continue;
                    GameObject.DestroyObject(obj.Value);
                    m_HeroObjectDic.Remove(obj.Key);
                    break;
                }
            }

            // On a cache miss the prototype comes from the proto data manager, and one frame
            // passes before the copy is instantiated.
            CharObj clone = null;
            clone = EpicTales.s_Instance.m_protoDataMgr.GetCharObj(mi_SelectHero);
            yield return null;
            mg_HeroObj = GameObject.Instantiate(clone.gameObject, clone.transform.position, Quaternion.identity) as GameObject;
            mg_HeroObj.gameObject.transform.localPosition = Vector3.zero;

            this.m_CharObj = mg_HeroObj.GetComponent<CharObj>();
            if (mi_SelectHero == 207 || mi_SelectHero == 2207) {     //20사이즈 거대어 캐릭터일때 센터 배치 조정
                mg_HeroObj.transform.localPosition = new Vector3(0.25f + mv3_Pos.x, m_CharObj.fViewYPoint + mv3_Pos.y, 0.0f);
            } else {
                mg_HeroObj.transform.localPosition = new Vector3(0.0f + mv3_Pos.x, m_CharObj.fViewYPoint + mv3_Pos.y, 0.0f);
            }

            this.m_CharObj.baseObj = new BaseObj(mi_SelectHero);        //Training 레벨 1로 가져와도 Element 에서는 레전드 훈련수치가 아니므로 상관없음

            this.m_runAnimObj = mg_HeroObj.GetComponent<RuntimeAnimAdder>();

            // The name is read from the prototype, because Unity appends (Clone) to instance
            // names; aniPath overrides it when set. Monsters load clips from Characters/monster/,
            // all other types from Characters/Player/.
            string viewName = clone.gameObject.name;
            if (string.IsNullOrEmpty(this.m_CharObj.aniPath) == false) {
                viewName = this.m_CharObj.aniPath;
            }

            if (m_CharObj.baseObj.IsCharType() == eCharType.Monster) {
                this.m_CharObj.animNameList = this.m_runAnimObj.AddClipsFromResources("Characters/monster/" + viewName, viewName);
            } else {
                this.m_CharObj.animNameList = this.m_runAnimObj.AddClipsFromResources("Characters/Player/" + viewName, viewName);
            }

            m_CharObj.InitSkillEffectPlayer();

            // Add is used only on this miss path, where the ContainsKey check above rules out a
            // duplicate key.
            m_HeroObjectDic.Add(mi_SelectHero, mg_HeroObj);

            this.m_CharObj.shadowTransHide();

            if (mi_SelectHero == 207 || mi_SelectHero == 2207) {
                CharObj cloneEmilyObj = null;
                cloneEmilyObj = EpicTales.s_Instance.m_protoDataMgr.GetCharObj("WorldObj/Player/1207_Emily");

                // The 1207 object sits 0.25 left of pos and at z 1.0, against the hero's +0.25 at
                // z 0, so the two stand side by side.
                mg_EmilyObj = GameObject.Instantiate(cloneEmilyObj.gameObject, cloneEmilyObj.transform.position, Quaternion.identity) as GameObject;
                mg_EmilyObj.gameObject.transform.localPosition = Vector3.zero;
                this.m_EmilyCharObj = mg_EmilyObj.GetComponent<CharObj>();
                mg_EmilyObj.transform.localPosition = new Vector3(-0.25f + mv3_Pos.x, m_EmilyCharObj.fViewYPoint + mv3_Pos.y, 1.0f);

                this.m_EmilyCharObj.baseObj = new BaseObj(this.m_EmilyCharObj.m_iVnum);
                this.m_runAnimEmilyObj = mg_EmilyObj.GetComponent<RuntimeAnimAdder>();
                // Its clips always come from Characters/Player/, under its prototype's name.
                this.m_EmilyCharObj.animNameList = this.m_runAnimEmilyObj.AddClipsFromResources("Characters/Player/" + cloneEmilyObj.gameObject.name, cloneEmilyObj.gameObject.name);

                m_EmilyCharObj.InitSkillEffectPlayer();

                // A companion already in the cache is destroyed and replaced by this one. One hero
                // from the pair may be evicted while the companion stays in the cache.
                if (m_HeroObjectDic.ContainsKey(this.m_EmilyCharObj.m_iVnum)) {
                    GameObject.Destroy(m_HeroObjectDic[this.m_EmilyCharObj.m_iVnum]);
                }
                m_HeroObjectDic[this.m_EmilyCharObj.m_iVnum] = mg_EmilyObj;

                this.m_EmilyCharObj.shadowTransHide();
            }
        } else {
            // On a cache hit the components are fetched again, because the fields may still point
            // at another hero's model.
            m_HeroObjectDic[mi_SelectHero].SetActive(true);

            this.m_CharObj = m_HeroObjectDic[mi_SelectHero].GetComponent<CharObj>();
            this.m_runAnimObj = m_HeroObjectDic[mi_SelectHero].GetComponent<RuntimeAnimAdder>();

            // A newly switched-to hero is reset to stand_pose here, before the victory step after
            // the yield.
            if (this.mb_VictoryState) {
                this.m_runAnimObj.PlayNow(EnumNames.GetName(AnimState.stand_pose ), 0.0f);
            }

            // baseObjDic decides the id. A vnum it lacks is rebuilt from vnum - 2000, so 2207
            // becomes 207.
            if(EpicTales.s_Instance.baseObjDic.ContainsKey(mi_SelectHero)) {
                this.m_CharObj.baseObj = new BaseObj(mi_SelectHero);
            } else {
                this.m_CharObj.baseObj = new BaseObj(mi_SelectHero - 2000);     //Training 레벨 1로 가져와도 Element 에서는 레전드 훈련수치가 아니므로 상관없음
            }
            
            if (mi_SelectHero == 207 || mi_SelectHero == 2207) {
                m_HeroObjectDic[1207].SetActive(true);

                this.m_EmilyCharObj = m_HeroObjectDic[1207].GetComponent<CharObj>();
                this.m_runAnimEmilyObj = m_HeroObjectDic[1207].GetComponent<RuntimeAnimAdder>();

                if (this.mb_VictoryState) {
                    this.m_runAnimEmilyObj.PlayNow(EnumNames.GetName(AnimState.stand_pose), 0.0f);
                }
            }
        }

        // This runs on both paths. The model turns to 180 degrees on y, and HeroMoving rotates it
        // from there.
        m_HeroObjectDic[mi_SelectHero].transform.localEulerAngles = new Vector3(0.0f, 180.0f, 0.0f);
        // HeroRandomSkillSetting refills the list emptied at the start, and mi_NowShowHero is set
        // so a later Setting can hide this model.
        HeroRandomSkillSetting();
        mi_NowShowHero = mi_SelectHero;
        // The yield gives the model one frame before its current animation is checked.
        yield return null;

        // After the yield the 1207 object is turned as well, and it plays victory unless victory
        // is already its current clip or mb_NoVictoryAni is set.
        if (mi_SelectHero == 207 || mi_SelectHero == 2207) {
            m_HeroObjectDic[1207].transform.localEulerAngles = new Vector3(0.0f, 180.0f, 0.0f);

            if (m_runAnimEmilyObj.currentAnimation != EnumNames.GetName(AnimState.victory)) {
                mb_EmilyAniState = false;
                if (!mb_NoVictoryAni)
                    VictroyEmilyAni();
            }
        }

        if (mb_NoVictoryAni == false) {
            if (m_runAnimObj.currentAnimation != EnumNames.GetName(AnimState.victory)) {
                mb_AniState = false;
                if (!mb_NoVictoryAni)
                    VictroyAni();
            }
        } else {
            // With victory suppressed, only the busy flag is cleared, so RandomAni can still start
            // a clip later.
            mb_AniState = false;
        }
    }

    /// <summary>
    /// Adds victory only when baseObj is set. Since the list is cleared before each call, RandomAni
    /// then always picks victory, and AniEffect's victory case does nothing.
    /// </summary>
    void HeroRandomSkillSetting() {
        BaseObj b = this.m_CharObj.baseObj;
        if (b == null) {
            return;
        }

        mlst_HeroUseSkillAni.Add(AnimState.victory);
    }

    /// <summary>
    /// Turns the shown model around y by subtracting value: value 10 takes 180 to 170. Ignored if
    /// the selected hero is not cached or its model is inactive.
    /// </summary>
    public void HeroMoving(float value) {
        if (m_HeroObjectDic.ContainsKey(mi_SelectHero) == false) {
            return;
        }

        if(m_HeroObjectDic[mi_SelectHero].activeSelf == false) {
            return;
        }

        Vector3 angle = m_HeroObjectDic[mi_SelectHero].transform.localEulerAngles;
        m_HeroObjectDic[mi_SelectHero].transform.localEulerAngles = new Vector3(angle.x, angle.y - value, angle.z);
    }

    /// <summary>
    /// Expects mi_SelectHero to be cached, since the indexer throws otherwise. Showing the model
    /// restarts stand_pose.
    /// </summary>
    public void HeroView(bool st) {
        m_HeroObjectDic[mi_SelectHero].SetActive(st);

        if (st) {
            this.m_runAnimObj.Play(EnumNames.GetName(AnimState.stand_pose ), 0.05f, true);
        }
    }

    /// <summary>
    /// Skips while a clip runs, and an empty list clears the busy flag and returns. Random.Range
    /// with ints excludes the upper bound, so the index always stays within the list.
    /// </summary>
    public void RandomAni() {
        if (mb_AniState) {
            return;
        }

        mb_AniState = true;
        mf_AniFrame = 0.0f;

        if (mlst_HeroUseSkillAni.Count == 0) {
            mb_AniState = false;
            return;
        }

        int rndIndex = UnityEngine.Random.Range(0, mlst_HeroUseSkillAni.Count);
        AniEffect(rndIndex);

        // If the picked clip is missing, mf_AniTime keeps its previous value, and Update times the
        // busy state against that value.
        if (m_runAnimObj.IsAnimClip(EnumNames.GetName(mlst_HeroUseSkillAni[rndIndex])) == true) {
            mf_AniTime = this.m_runAnimObj.Play(EnumNames.GetName(mlst_HeroUseSkillAni[rndIndex]), 0.05f, true);
        }
        
        if (mlst_HeroUseSkillAni[rndIndex] == AnimState.victory && this.m_CharObj.m_SoundPlayer != null) {
            this.m_CharObj.m_SoundPlayer.Sound_Victory(true);
        }

        // For 207 and 2207, a victory pick also plays victory on the 1207 object if it has the
        // clip, timed by that object's own fields.
        if (mi_SelectHero == 207 || mi_SelectHero == 2207) {
            if(EnumNames.GetName(mlst_HeroUseSkillAni[rndIndex]) == EnumNames.GetName(AnimState.victory)) {
                if (m_runAnimEmilyObj.IsAnimClip(EnumNames.GetName(AnimState.victory)) == true) {
                    mb_EmilyAniState = true;
                    mf_EmilyAniFrame = 0.0f;

                    mf_EmilyAniTime = this.m_runAnimEmilyObj.Play(EnumNames.GetName(AnimState.victory), 0.05f, true);
                    if (this.m_EmilyCharObj.m_SoundPlayer != null) {
                        this.m_EmilyCharObj.m_SoundPlayer.Sound_Victory(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Plays victory with its sound. Outside the victory state it only acts from idle: it returns
    /// while the frame count is above zero, and if stand_pose is not current it starts stand_pose
    /// and returns, so victory needs a later call.
    /// </summary>
    public void VictroyAni() {
        if (mb_AniState) {
            return;
        }

        if(mb_VictoryState == false) {
            if(mf_AniFrame > 0.0f) {
                return;
            }
        }

        if (mb_VictoryState == false) {
            if (m_runAnimObj.currentAnimation == string.Empty || m_runAnimObj.currentAnimation != EnumNames.GetName(AnimState.stand_pose)) {
                m_runAnimObj.Play(EnumNames.GetName(AnimState.stand_pose), 0.05f, true);
                return;
            }
        }

        mb_AniState = true;
        mf_AniFrame = 0.0f;

        // Without a victory clip the model falls back to stand_pose, and the busy flag is cleared
        // so nothing waits on mf_AniTime.
        if (m_runAnimObj.IsAnimClip(EnumNames.GetName(AnimState.victory))) {
            mf_AniTime = this.m_runAnimObj.Play(EnumNames.GetName(AnimState.victory ), 0.05f, true);
            if (this.m_CharObj.m_SoundPlayer != null) {
                this.m_CharObj.m_SoundPlayer.Sound_Victory(true);
            }        
        }
        else {
            mb_AniState = false;
            mf_AniTime = this.m_runAnimObj.Play(EnumNames.GetName(AnimState.stand_pose), 0.05f, true);
        }
    }

    /// <summary>
    /// Follows the same rules as VictroyAni but uses the 1207 object's own state, with no clip
    /// check and no sound.
    /// </summary>
    public void VictroyEmilyAni() {
        if (mb_EmilyAniState) {
            return;
        }

        if (mb_EmilyVictoryState == false) {
            if (mf_EmilyAniFrame > 0.0f) {
                return;
            }
        }

        if (mb_EmilyVictoryState == false) {
            if (m_runAnimEmilyObj.currentAnimation == string.Empty || m_runAnimEmilyObj.currentAnimation != EnumNames.GetName(AnimState.stand_pose)) {
                m_runAnimEmilyObj.Play(EnumNames.GetName(AnimState.stand_pose), 0.05f, true);
                return;
            }
        }

        mb_EmilyAniState = true;
        mf_EmilyAniFrame = 0.0f;

        mf_EmilyAniTime = this.m_runAnimEmilyObj.Play(EnumNames.GetName(AnimState.victory), 0.05f, true);
    }

    /// <summary>
    /// Starts the skill effect for the picked state. Attack uses attackSlot, each auto or final
    /// skill uses the first skillSlot entry whose aniState matches, and victory starts none.
    /// </summary>
    void AniEffect(int rndIndex) {
        switch(mlst_HeroUseSkillAni[rndIndex]) {
            case AnimState.attack:
                m_CharObj.EffectStartProcess(m_CharObj.baseObj.attackSlot);
                break;
            case AnimState.skill_auto1:
                for (int i = 0; i < m_CharObj.baseObj.skillSlot.Length; i++) {
                    if (m_CharObj.baseObj.skillSlot[i].aniState == AnimState.skill_auto1) {
                        m_CharObj.EffectStartProcess(m_CharObj.baseObj.skillSlot[i]);
                        break;
                    }
                }
                break;
            case AnimState.skill_auto2:
                for (int i = 0; i < m_CharObj.baseObj.skillSlot.Length; i++) {
                    if (m_CharObj.baseObj.skillSlot[i].aniState == AnimState.skill_auto2) {
                        m_CharObj.EffectStartProcess(m_CharObj.baseObj.skillSlot[i]);
                        break;
                    }
                }
                break;
            case AnimState.skill_auto3:
                for (int i = 0; i < m_CharObj.baseObj.skillSlot.Length; i++) {
                    if (m_CharObj.baseObj.skillSlot[i].aniState == AnimState.skill_auto3) {
                        m_CharObj.EffectStartProcess(m_CharObj.baseObj.skillSlot[i]);
                        break;
                    }
                }
                break;
            case AnimState.skill_final:
                for (int i = 0; i < m_CharObj.baseObj.skillSlot.Length; i++) {
                    if (m_CharObj.baseObj.skillSlot[i].aniState == AnimState.skill_final) {
                        m_CharObj.EffectStartProcess(m_CharObj.baseObj.skillSlot[i]);
                        break;
                    }
                }
                break;
            case AnimState.victory:
                break;
        }        
    }

    /// <summary>
    /// Frames count at 1.05 times deltaTime, so a clip ends about 5 percent early in real time: a
    /// 2.1 second clip returns to stand_pose after 2.0 seconds. The hero and the 1207 object are
    /// timed separately.
    /// </summary>
    void Update() {
        if (mb_AniState) {   //재생중이면
            mf_AniFrame += Time.deltaTime * 1.05f;
            if (mf_AniFrame >= mf_AniTime) {
                if (m_runAnimObj != null)
                    m_runAnimObj.Play(EnumNames.GetName(AnimState.stand_pose ), 0.05f, true);

                mb_AniState = false;
                mf_AniFrame = 0.0f;
            }
        }

        if (mb_EmilyAniState) {   //재생중이면
            mf_EmilyAniFrame += Time.deltaTime * 1.05f;
            if (mf_EmilyAniFrame >= mf_EmilyAniTime) {
                if (m_runAnimEmilyObj != null)
                    m_runAnimEmilyObj.Play(EnumNames.GetName(AnimState.stand_pose ), 0.05f, true);

                mb_EmilyAniState = false;
                mf_EmilyAniFrame = 0.0f;
            }
        }
    }
}
