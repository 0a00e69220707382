/*
 * Drives a hero training screen. TrainingSlotInfo wraps one entry of the shared
 * trainingProductionDic, keyed by slot number, and derives timers, point counts and gem costs from
 * the per-phase rows of trainingDataList. TrainingSchoolPopup lists one such object per slot and
 * sends finish, open and instant-complete requests to the game server. Each reply goes through
 * SetProductInfo, which writes back into the shared dictionary, and only then is the list rebuilt
 * from that dictionary. Remaining time is kept as an absolute end time on the
 * TimeManager.realtimeSinceStartup clock, and a queue of pending finish animations blocks closing
 * the popup until each half-second delay has run.
 */
using Locus.NetMessage;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Per-slot view of one stored training entry. Most derived values read the assigned hero's
/// BaseObj, so they need HeroVnum to name a hero present in baseObjDic.
/// </summary>
public class TrainingSlotInfo
{
    public int slotNum;  
    private int _slotGrade;
    private int _heroVnum;
    public bool isOpen;
    /// <summary>
    /// Status code from the server, as CurrentState reads it: 2 maps to SetTraining, 0 to Done, and
    /// 1 to Training until the timer runs out.
    /// </summary>
    public int status;
    /// <summary>
    /// End of the running timer on the TimeManager.realtimeSinceStartup clock, not a duration;
    /// subtracting the current clock value gives the seconds still left.
    /// </summary>
    public float remainTime;
    public int startTrainingPoint;
    public int destTrainingPoint;
    public int usedPoint;
    public int notUsedPoint;
    /// <summary>
    /// Raised by at most one per SetDonePoint call; IsTrainingOnePoint compares the current point
    /// count against it.
    /// </summary>
    public int donePoint;
    public DateTime productTime;
    /// <summary>
    /// Set on the listed item by DoneTrainingDetailPoup to drive the finish effect. Items rebuilt
    /// by RefreshScollerInfo start with the trigger off and the done button enabled.
    /// </summary>
    public bool fxTriggerOn;
    public int fxCompleteVal;
    public bool doneBtnActivate = true;

    public enum SlotState
    {
        Empty,
        Training,
        SetTraining,
        Done,
    }
    
    /// <summary>
    /// Lord level needed for each slot, indexed by slotNum. A slot number outside 0 to 5 throws
    /// IndexOutOfRangeException wherever this array is read.
    /// </summary>
    int[] slotOpenLv = new int[6] { 10, 10, 15, 20, 25, 30 };

    /// <summary>
    /// Builds a slot with no hero and grade 1, whatever the lord level is.
    /// </summary>
    public TrainingSlotInfo(int _no)
    {
        slotNum = _no;
        _slotGrade = 1;
        HeroVnum = 0;
        if (EpicTales.s_Instance.m_iLordLevel >= slotOpenLv[slotNum])
        {
            _slotGrade = 1;
        }
    }

    /// <summary>
    /// Copies a stored entry. The stored grade is kept only once the lord level reaches slotOpenLv
    /// for this slot; below that it stays 1. usedPoint is assigned before SetDonePoint runs because
    /// that method's time math starts from TrainingCompletePoint, which subtracts usedPoint.
    /// </summary>
    public TrainingSlotInfo(ProductionTraining productTraining)
    {
        slotNum = productTraining.Slot;
        HeroVnum = productTraining.HeroID;
        _slotGrade = 1;
        if (EpicTales.s_Instance.m_iLordLevel >= slotOpenLv[slotNum])
        {
            _slotGrade = productTraining.Grade;
        }
        productTime = productTraining.ProductTime;
        status = productTraining.Status;
        remainTime = productTraining.RemainTime;
        destTrainingPoint = productTraining.Point;
        isOpen = productTraining.LockOpen;
        usedPoint = productTraining.UsePoint;
        if (HeroVnum != 0)
        {
            donePoint = 0;
            SetDonePoint();
        }
        fxCompleteVal = 0;
        fxTriggerOn = false;
    }

    public int SlotGrade
    {
        get
        {
            if (_slotGrade == 1 && EpicTales.s_Instance.m_iLordLevel >= slotOpenLv[slotNum])
            {
                _slotGrade = 1;
            }
            return _slotGrade;
        }
        set
        {
            _slotGrade = value;
        }
    }

    public int HeroVnum
    {
        get
        {
            return _heroVnum;
        }
        set
        {
            _heroVnum = value;
        }
    }

    /// <summary>
    /// Looks the hero up on every read instead of caching it, so it needs a vnum that is present in
    /// baseObjDic.
    /// </summary>
    public BaseObj baseObj
    {
        get
        {
            return EpicTales.s_Instance.baseObjDic[_heroVnum];
        }
    }

    /// <summary>
    /// Seconds for the single next point, starting from the hero's done count minus the points
    /// already used.
    /// </summary>
    public float currentStepRemainTime
    {
        get
        {
            return needTimeComplete(baseObj.m_iCurrentDoneTraininCount - usedPoint , 1);
        }
    }
     
    /// <summary>
    /// Estimates how many points are finished. It takes the time for the target points beyond
    /// m_iTrainingPt, removes the time of the used points and any seconds still left on the timer,
    /// and then walks destTrainingPoint steps from the hero's done count. Each step whose one-point
    /// time still fits in the leftover is subtracted and counted, and the count is added to
    /// usedPoint.
    /// </summary>
    public float currentCompleteTrainingPt
    {
        get
        {
            float done = 0;
            float currentRemainSum = needTimeComplete((baseObj.m_iTraining - usedPoint), destTrainingPoint - baseObj.m_iTrainingPt);// 설정 시간- 완료 수련도
            float currentUsedSum = needTimeComplete((baseObj.m_iTraining - usedPoint), usedPoint);

            currentRemainSum -= currentUsedSum;

            //진행시간이 아직 끝나지 않았으면 차감해야함.
            if(remainTime > 0)
            {
                currentRemainSum -= remainTime - TimeManager.realtimeSinceStartup;
            }

            for (int i = 0; i < destTrainingPoint; i++)
            {
                var timePerPoint = needTimeComplete(baseObj.m_iCurrentDoneTraininCount + i, 1);
                if(currentRemainSum >= timePerPoint)
                {
                    currentRemainSum -= timePerPoint;
                    done++;
                }
            }
            
            return usedPoint + done;
        }
    }

    /// <summary>
    /// Points finished beyond those already used. When usedPoint exceeds the hero's done count, the
    /// getter resets usedPoint to 0 as a side effect, so the result is never negative. Example:
    /// done count 12 and usedPoint 4 give 8; done count 12 and usedPoint 15 reset usedPoint and
    /// give 12.
    /// </summary>
    public int TrainingCompletePoint
    {
        get
        {
            if(usedPoint > baseObj.m_iCurrentDoneTraininCount)
            {
                usedPoint = 0;
            }
            return baseObj.m_iCurrentDoneTraininCount - usedPoint;
        }
    }

    /// <summary>
    /// Gem price to unlock this slot: slot 1 is free, slots 2 to 5 cost 100, 300, 500 and 1000, and
    /// slot 0 or any other number falls to the default of 1.
    /// </summary>
    public int needSlotOpenGemFee
    {
        get
        {
            int fee = 1;
            switch(slotNum)
            {
                case 1: fee = 0; break;
                case 2: fee = 100; break;
                case 3: fee = 300; break;
                case 4: fee = 500; break;
                case 5: fee = 1000; break;
            }
            return fee;
        }
    }

    /// <summary>
    /// Same gem math as needGemCompleteAtOnce but with ten-point phases; phase 9 is the last one,
    /// so it never reads phase 10.
    /// </summary>
    public int needGemCompleteAtOnce_Dec(int deestStep)
    {
        int currentPhase = TrainingCompletePoint / 10;
        int step = TrainingCompletePoint % 10;
        int sum = 0;
        if (step + deestStep > 10)
        {
            if(currentPhase != 9)
            {
                int firstStep = ((currentPhase + 1) * 10 - TrainingCompletePoint);
                int secondStep = (TrainingCompletePoint + deestStep - ((currentPhase + 1) * 10));
                sum = firstStep * EpicTales.s_Instance.m_protoDataMgr.trainingDataList[currentPhase].Gem + secondStep * EpicTales.s_Instance.m_protoDataMgr.trainingDataList[currentPhase+1].Gem;
            }
            else
            {
                sum = deestStep * EpicTales.s_Instance.m_protoDataMgr.trainingDataList[currentPhase].Gem;
            }
        }
        else
        {
            sum = deestStep * EpicTales.s_Instance.m_protoDataMgr.trainingDataList[currentPhase].Gem;
        }
        return sum;
    }
    
    /// <summary>
    /// Gem cost of training deestStep more points from TrainingCompletePoint, where each five
    /// points form one phase priced by trainingDataList[phase].Gem. Example: 13 done and 4 wanted
    /// gives phase 2, step 3; 3 + 4 &gt; 5, so 2 points at phase 2 and 2 at phase 3. When the count
    /// crosses a boundary, every point after it is priced at the next phase's rate, however many
    /// there are. In phase 19 all points use that phase's rate.
    /// </summary>
    public int needGemCompleteAtOnce(int deestStep)
    {
        int currentPhase = TrainingCompletePoint / 5;
        int step = TrainingCompletePoint % 5;
        int sum = 0;
        if (step + deestStep > 5)
        {
            if (currentPhase != 19)
            {
                int firstStep = ((currentPhase + 1) * 5 - TrainingCompletePoint);
                int secondStep = (TrainingCompletePoint + deestStep - ((currentPhase + 1) * 5));
                sum = firstStep * EpicTales.s_Instance.m_protoDataMgr.trainingDataList[currentPhase].Gem + secondStep * EpicTales.s_Instance.m_protoDataMgr.trainingDataList[currentPhase + 1].Gem;
            }
            else
            {
                sum = deestStep * EpicTales.s_Instance.m_protoDataMgr.trainingDataList[currentPhase].Gem;
            }
        }
        else
        {
            sum = deestStep * EpicTales.s_Instance.m_protoDataMgr.trainingDataList[currentPhase].Gem;
        }
        return sum;
    }

    /// <summary>
    /// Seconds to train destStep more points from the current completed count.
    /// </summary>
    public int needTimeComplete(int destStep) 
    {
        return needTimeComplete(TrainingCompletePoint, destStep);
    }

    /// <summary>
    /// Ten-point-phase form of the time math; it splits across at most two phases and has no
    /// last-phase guard.
    /// </summary>
    public int needTimeComplete_Dec(int currentStep, int deestStep)
    {
        int currentPhase = currentStep / 10;
        int step = currentStep % 10;
        int sum = 0;
        if (step + deestStep > 10)
        {
            int firstStep = ((currentPhase + 1) * 10 - currentStep);
            int secondStep = (currentStep + deestStep - ((currentPhase + 1) * 10));
            sum = (int)(firstStep * EpicTales.s_Instance.m_protoDataMgr.trainingDataList[currentPhase].Time + secondStep * EpicTales.s_Instance.m_protoDataMgr.trainingDataList[currentPhase + 1].Time);
        }
        else
        {
            sum = (int)(deestStep * EpicTales.s_Instance.m_protoDataMgr.trainingDataList[currentPhase].Time);
        }
        return sum;
    }  
    
    /// <summary>
    /// Seconds to train destStep points starting at point currentStep, with five points per phase
    /// timed by trainingDataList[phase].Time and each product truncated to int. Example:
    /// currentStep 7 and destStep 9 give phase 1, step 2; 2 + 9 &gt; 10, so 3 points at phase 1
    /// plus a recursive call for 6 points from point 10. That call gives 5 points at phase 2 and 1
    /// at phase 3. A zero or negative destStep costs nothing.
    /// </summary>
    public int needTimeComplete(int currentStep, int destStep) 
    {
        if(destStep <= 0)
        {
            return 0;
        }

        int currentPhase = currentStep / 5;
        int step = currentStep % 5;
        int sum = 0;

        if (step + destStep > 10)
        {
            //현재 구간의 남은 스텝을 계산한 뒤 나머지는 다음 구간부터 다시 계산.
            sum = (int)((5 - step) * EpicTales.s_Instance.m_protoDataMgr.trainingDataList[currentPhase].Time);
            // destStep shrinks by at least one on each call, so the recursion ends.
            sum += needTimeComplete((currentPhase + 1) * 5, destStep - (5 - step));
        }
        else if (step + destStep > 5)
        {
            int firstStep = ((currentPhase + 1) * 5 - currentStep);
            int secondStep = (currentStep + destStep - ((currentPhase + 1) * 5));
            sum = (int)(firstStep * EpicTales.s_Instance.m_protoDataMgr.trainingDataList[currentPhase].Time + secondStep * EpicTales.s_Instance.m_protoDataMgr.trainingDataList[currentPhase + 1].Time);
        }
        else
        {
            sum = (int)(destStep * EpicTales.s_Instance.m_protoDataMgr.trainingDataList[currentPhase].Time);
        }
        return sum;
    }

    /// <summary>
    /// Gem price to finish the whole target now: the full cost minus the cost of the points the
    /// elapsed time already covers. Elapsed time is the total time minus the seconds left. The loop
    /// stops at the first count whose time reaches the elapsed time, and that count minus one is
    /// treated as done. Example: with nothing elapsed the loop stops at 1, needGemCompleteAtOnce(0)
    /// is 0, and the full fee stands.
    /// </summary>
    public int NowCompleteFee
    {
        get
        {
            int fee = needGemCompleteAtOnce(destTrainingPoint);
            int doneCount = 0;            
            float total = needTimeComplete(destTrainingPoint);
            float done = remainTime - TimeManager.realtimeSinceStartup;
            total -= done;
           
            while (true)
            {
                doneCount++;
                if (total - needTimeComplete(doneCount) <= 0f)
                {
                    int doneGem = needGemCompleteAtOnce(doneCount - 1);
                    fee -= doneGem;
                    break;
                }
            }
            return fee;
        }
    }

    /// <summary>
    /// Finds the smallest point count whose time covers the elapsed time, starting from 0, and
    /// reports whether it has passed the stored donePoint. With no elapsed time it stops at 0 and
    /// returns false.
    /// </summary>
    public bool IsTrainingOnePoint()
    {
        float total = needTimeComplete(destTrainingPoint);
        float done = remainTime - TimeManager.realtimeSinceStartup;
        total -= done;
        int doneCount = 0;
        while (true) 
        {
            if (total - needTimeComplete(doneCount) <= 0f)
            {
                if(doneCount > donePoint)
                {
                    return true; 
                }
                break;
            }
            doneCount++;
        }
        return false;
    }

    public int requireLordLv
    {
        get
        {
            return slotOpenLv[slotNum];
        }
    }

    /// <summary>
    /// Refreshes from a stored entry. Unlike the constructor, it takes the grade without checking
    /// the lord level. usedPoint is set before SetDonePoint for the same reason as in the
    /// constructor.
    /// </summary>
    public void SetProductInfo(ProductionTraining _pt)
    {
        slotNum = _pt.Slot;
        HeroVnum = _pt.HeroID;
        SlotGrade = _pt.Grade;
        destTrainingPoint = _pt.Point;
        isOpen = _pt.LockOpen;
        productTime = _pt.ProductTime;
        remainTime = _pt.RemainTime;
        status = _pt.Status;
        if (HeroVnum != 0)
        {
            donePoint = 0;
            notUsedPoint = baseObj.m_iTrainingPt;
            usedPoint = _pt.UsePoint;
            SetDonePoint();
        }
    }

    /// <summary>
    /// Applies a server reply and mirrors it into the shared dictionary entry for this slot, so
    /// rebuilt list items see the new values.
    /// </summary>
    public void SetProductInfo(SvrProductionTraining svrInfo)
    {
        slotNum = svrInfo.Slot;
        HeroVnum = svrInfo.HeroId;
        _slotGrade = svrInfo.Grade;
        productTime = svrInfo.ProductionTime;
        // The server sends seconds remaining; adding the current clock value turns them into the
        // absolute end time this class keeps.
        remainTime = svrInfo.RemainTime + TimeManager.realtimeSinceStartup;
        destTrainingPoint = svrInfo.Point;
        status = svrInfo.Status;
        ProductionTraining productTraining = EpicTales.s_Instance.trainingProductionDic[slotNum];        
        productTraining.HeroID = this.HeroVnum;
        productTraining.Grade = this._slotGrade;
        // LockOpen is copied from this object's isOpen, not from the reply, so callers that open a
        // slot set isOpen before calling.
        productTraining.LockOpen = this.isOpen;
        productTraining.Point = this.destTrainingPoint;
        productTraining.ProductTime = this.productTime;
        productTraining.RemainTime =this.remainTime;
        productTraining.Status = svrInfo.Status;
        if (HeroVnum != 0)
        {
            donePoint = 0;
            usedPoint = svrInfo.UsePoint;
            SetDonePoint();
        }
    }

    /// <summary>
    /// Works out the elapsed time the same way as NowCompleteFee, then counts up from 1 until the
    /// count reaches destTrainingPoint or its time covers the elapsed time. donePoint then rises by
    /// one if that count is above it.
    /// </summary>
    private void SetDonePoint()
    {
        float total = needTimeComplete(destTrainingPoint);
        float done = remainTime - TimeManager.realtimeSinceStartup;
        total -= done;

        int doneCount = 0;
        while (true)
        {
            doneCount++;
            // The destTrainingPoint bound ends the loop even when the elapsed time runs past the
            // whole target, including a target of 0.
            if (doneCount >= destTrainingPoint || total - needTimeComplete(doneCount) <= 0f)
            {
                if(doneCount > donePoint)
                {
                    donePoint++;
                }
                break;
            }
        }

    }

    /// <summary>
    /// Cap on training: the hero's level, or 100 when no hero is assigned.
    /// </summary>
    public int maxTrainingPoint
    {
        get
        {
            int t_MaxTrainingValue = 100;
            if (_heroVnum != 0)
            {
                BaseObj t_BaseObj = baseObj;
                t_MaxTrainingValue = t_BaseObj.m_iHeroLevel;
            }
            return t_MaxTrainingValue;
        }
    }

    public string schoolNameByGrade
    {
        get
        {
            return Translation.GetStr(2105);
        }
    }

    /// <summary>
    /// True while the timer has seconds left or while the stored ProductTime is still in the future
    /// in UTC.
    /// </summary>
    public bool isTraining
    {
        get
        {
            float remainTime = this.remainTime - TimeManager.realtimeSinceStartup;
            if (remainTime > 0 || EpicTales.s_Instance.trainingProductionDic[slotNum].ProductTime > DateTime.UtcNow)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Maps hero and status to a display state. A status of 1 whose timer has run out counts as
    /// Done, and any status not listed falls through to Training.
    /// </summary>
    public SlotState CurrentState
    {
        get
        {
            if (_heroVnum == 0)
            {
                return SlotState.Empty;
            }
            else if (status == 2)
            {
                return SlotState.SetTraining;
            }
            else if (status == 0)
            {
                return SlotState.Done;
            }
            else if (status == 1 && remainTime - TimeManager.realtimeSinceStartup <= 0)
            {
                return SlotState.Done;
            }
            else
            {
                return SlotState.Training;
            }
        }

    }

    /// <summary>
    /// Writes this object's values back into the shared entry, including UsePoint. LockOpen is not
    /// written, and a slot missing from the dictionary is left untouched.
    /// </summary>
    public void Apply()
    {
        if (EpicTales.s_Instance.trainingProductionDic.ContainsKey(slotNum))
        {
            EpicTales.s_Instance.trainingProductionDic[slotNum].HeroID = this._heroVnum;
            EpicTales.s_Instance.trainingProductionDic[slotNum].Grade = this.SlotGrade;

            EpicTales.s_Instance.trainingProductionDic[slotNum].Point = this.destTrainingPoint;
            EpicTales.s_Instance.trainingProductionDic[slotNum].ProductTime = this.productTime;
            EpicTales.s_Instance.trainingProductionDic[slotNum].RemainTime = this.remainTime;
            EpicTales.s_Instance.trainingProductionDic[slotNum].Status = this.status;
            EpicTales.s_Instance.trainingProductionDic[slotNum].UsePoint = this.usedPoint;
        }
    }
}

/// <summary>
/// Row data for a hero choice list: position, hero vnum and the grade the target slot asks for.
/// cellNo and onSelect are not set by the constructor.
/// </summary>
public class TrainingHeroCellInfo
{
    public int cellNo;
    public int index;
    public bool onSelect;
    public int vnum;
    public int slotDestGrade;

    public TrainingHeroCellInfo(int _idx, int _vnum, int _destGrade)
    {
        index = _idx;
        vnum = _vnum;
        slotDestGrade = _destGrade;
    }
}

/// <summary>
/// Training school screen. The scroller holds one TrainingSlotInfo per slot at the slot's own
/// index, and the sub-popups are closed innermost first.
/// </summary>
public class TrainingSchoolPopup : UIPopup
{
    public ReuseableScroller scroller;
    public ReuseableScroller selectPopupScroller;
    public GameObject heroSelectPopup;
    public TrainingDetailPopup detailPopup;
    public NowTrainingComletePopup questionPopup;

    int injectTargetIdx = -1;
    /// <summary>
    /// One entry per finish animation still running. Only the count is read: while it is non-zero,
    /// Hide and HidePopup do nothing.
    /// </summary>
    Queue<bool> trainingDoneActions = new Queue<bool>();
    bool isDoingAnimation
    {
        get
        {
            if(trainingDoneActions.Count == 0)
            {
                return false;
            }
            return true;
        }
    }

    public override void Show()
    {
        base.Show();
    }

    /// <summary>
    /// Closes whichever sub-popup is open, in this order: hero select, question, detail. The screen
    /// itself closes only when none of them is open.
    /// </summary>
    public override void Hide(bool bToolTip = true)
    {
        if (isDoingAnimation) return;

        if(heroSelectPopup.activeSelf)
        {
            heroSelectPopup.SetActive(false);
        }
        else if(questionPopup.gameObject.activeSelf)
        {
            questionPopup.gameObject.SetActive(false);
        }
        else if(detailPopup.gameObject.activeSelf)
        {
            detailPopup.gameObject.SetActive(false);
        }
        else
        {
            base.Hide(true);
        }

    }

    // Start is called before the first frame update
    void Start()
    {

    }

    public override void Init()
    {
        base.Init();
    }

    public void SettingPopup()
    {
        RefreshScollerInfo();
    }

    /// <summary>
    /// Walks slots 0 to Count - 1 and reports whether any of them has no hero and is unlocked. It
    /// assumes the dictionary keys run consecutively from 0.
    /// </summary>
    public static bool HasEmptySlot(int heroVnum)
    {
        //고르려는 스롯
        int t_SetCell = -1;
        bool t_SetFlag = false;
        for (int i = 0; i < EpicTales.s_Instance.trainingProductionDic.Count; i++)
        {
            var targetSlot = EpicTales.s_Instance.trainingProductionDic[i];
            if (targetSlot.HeroID == 0 && t_SetCell == -1 && t_SetFlag == false)
            {
                if (targetSlot.LockOpen != true)
                {
                    continue;
                }
                t_SetCell = i;
                t_SetFlag = true;
            }   
        }
        return t_SetFlag;
    }

    public void SettingPopup(int heroVnum)
    {
        // Vnums above 2000 are reduced by 2000 before lookup, so 2015 becomes 15.
        if(heroVnum > 2000)
        {
            heroVnum -= 2000;
        }
        //고르려는 스롯
        int t_SetCell = -1;
        bool t_SetFlag = false;
        if(!EpicTales.s_Instance.baseObjDic.ContainsKey(heroVnum))
        {
            DBG.LogWarning("not found hero vnum :" + heroVnum );
            SettingPopup();
            return;
        }
        var baseObj = EpicTales.s_Instance.baseObjDic[heroVnum];
        // Refuses heroes whose training plus pending points already reach their level, the same
        // cap maxTrainingPoint uses. Example: level 30 with 25 trained and 5 pending is refused.
        if ((baseObj.m_iTraining + baseObj.m_iTrainingPt) >= baseObj.m_iHeroLevel)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(2111));
            SettingPopup();
            return;
        }

        if(!HasEmptySlot(heroVnum))
        {
            SettingPopup();
            return;
        }

        // Each slot is checked for the same hero before any slot is chosen, so a hero is never put
        // in two slots. Like HasEmptySlot, this loop skips locked slots.
        for (int i = 0; i < EpicTales.s_Instance.trainingProductionDic.Count; i++)
        {
            var targetSlot = EpicTales.s_Instance.trainingProductionDic[i];
            if(heroVnum == targetSlot.HeroID)
            {
                //이미 해당 히어로가 수련중인 곳이 있어요.
                SettingPopup();
                return;
            }
            else if (targetSlot.HeroID == 0 && targetSlot.LockOpen && t_SetCell == -1 && t_SetFlag == false)
            {
                t_SetCell = i;
                t_SetFlag = true;
            }
        }

        if(t_SetCell == -1)
        {
            return;
        }

        // The hero is placed in the shared entry with status 2, which CurrentState shows as
        // SetTraining. The list is refreshed afterwards so it is rebuilt from the changed
        // dictionary.
        EpicTales.s_Instance.trainingProductionDic[t_SetCell].HeroID = heroVnum;
        EpicTales.s_Instance.trainingProductionDic[t_SetCell].Status = 2;
        ShowDetailPopup(t_SetCell);
        SettingPopup();
    }
    
    public void ShowDetailPopup(int selectIdx)
    {
        detailPopup.Setup(selectIdx);
        detailPopup.gameObject.SetActive(true);
    }

    public void ShowHeroSelectPopup(int selectIdx)
    {
        detailPopup.ShowHeroSelectPopup(selectIdx);
    }

    /// <summary>
    /// Same as ShowDetailPopup, but also records the slot in injectTargetIdx, which
    /// CloseTrainingDetailPopup resets to -1.
    /// </summary>
    public void ShowTrainingDetailPopup(int selectIdx)
    {
        injectTargetIdx = selectIdx;
        detailPopup.Setup(selectIdx);
        detailPopup.gameObject.SetActive(true);
    }
    

    /// <summary>
    /// Rebuilds every list item from the shared dictionary, so scroller index i is always slot i.
    /// DoneTrainingDetailPoup, CompleteNow and OnRecvDoCompleteNow rely on this when they read
    /// scroller[slotNum]. Any unsaved change on the old items is lost.
    /// </summary>
    public void RefreshScollerInfo()
    {
        scroller.Clear();
        for (int i = 0; i < EpicTales.s_Instance.trainingProductionDic.Count; i++)
        {
            var info = new TrainingSlotInfo(EpicTales.s_Instance.trainingProductionDic[i]);
            if (info == null)
            {
                DBG.Log("not found training slot info");
            }
            scroller.Add(info);
        }
        scroller.FocusIndex(0);
    }

    public void CancelTrainingDetailPopup(int closeSlot)
    {
        RefreshScollerInfo();
        CloseTrainingDetailPopup();
    }

    public void CloseTrainingDetailPopup()
    {
        detailPopup.gameObject.SetActive(false);
        injectTargetIdx = -1;
    }

    /// <summary>
    /// Back-button path with the same order as Hide. It delegates to the detail popup's own close
    /// and cancel methods and, once nothing is open, hides through UIManager.
    /// </summary>
    public void HidePopup()
    {
        if (!isDoingAnimation)
        {
            if (heroSelectPopup.activeInHierarchy)
            {
                detailPopup.CloseHeroSelectPopup();
            }
            else if (questionPopup.gameObject.activeInHierarchy)
            {
                questionPopup.gameObject.SetActive(false);
            }
            else if (detailPopup.gameObject.activeInHierarchy)
            {
                detailPopup.Cancel();
                CloseTrainingDetailPopup();
            }
            else
            {
                UIManager.s_Instance.HidePopup(POPUPNAME_E.TrainingSchoolPopup);
            }
        }
    }

    /*
     *상세 수련창 확인 진행
     */
    public void DoFinishTraining(int selectIdx)
    {
        // When offline, it passes a null reply, which OnRecvDoneTraining ignores.
        if (NetworkMgr.IsConnected())
        {
            StartCoroutine(CoDoneTrainig(selectIdx));
        }
        else
        {
            DBG.LogError("not connected netwrok");
            OnRecvDoneTraining(null, null, 0);
        }
    }

    IEnumerator CoDoneTrainig(int selectIdx)
    {
        // The slot number is sent as a byte, so it has to fit in 0 to 255. The reply carries the
        // slot, the updated hero and the number of points finished.
        var result = NetworkMgr.GameServer.SendOPREncrypted<SvrProductionTraining, HeroInfo, short>("sendEndTrainingOPR", (byte)selectIdx);
        yield return result.WaitUntilDoneWithLoadingBar();
        if (result.IsSucceeded)
        {
            // Queued before the reply is handled, so closing stays blocked until DelayDone
            // dequeues this entry.
            trainingDoneActions.Enqueue(false);
            OnRecvDoneTraining(result.Result1, result.Result2, result.Result3);
            EpicTales.s_Instance.AchievementUpdate((int)AchievementTypes.Training, result.Result3);
            EpicTales.s_Instance.AchievementUpdate((int)AchievementTypes.Temper, result.Result3);
        }
        else
        {
            EpicTales.s_Instance.ProductionTrainingErrorCheck(result.ReturnCode);
        }
    }

    private void OnRecvDoneTraining(SvrProductionTraining recvArg, HeroInfo recvHero, short trainingCount)
    {
        // A null result, passed when the client is offline, has no slot to finish.
        if (recvArg == null)
        {
            return;
        }
        DoneTrainingDetailPoup(recvArg, recvHero, recvArg.Slot, trainingCount);

        // One retention event is sent for each point finished.
        for (int i = 0; i < trainingCount; i++)
        {
            EpicTales.s_Instance.SetRetention("Count_Training");
        }
    }

    /// <summary>
    /// Marks the listed item for the finish effect and disables its done button, then defers the
    /// data update by half a second.
    /// </summary>
    public void DoneTrainingDetailPoup(SvrProductionTraining recvArg, HeroInfo recvHero, int slotNum, int doneCount)
    {
        TrainingSlotInfo info = scroller[slotNum] as TrainingSlotInfo;
        info.fxTriggerOn = true;
        info.fxCompleteVal = doneCount;
        info.doneBtnActivate = false;
        StartCoroutine(DelayDone(recvArg, recvHero, doneCount));

    }

    /// <summary>
    /// Polls each frame until more than 0.5 seconds have passed on the realtime clock, then
    /// releases one queued animation and applies the reply.
    /// </summary>
    private IEnumerator DelayDone(SvrProductionTraining recvArg, HeroInfo recvHero, int trainingCount)
    {
        float delayTime = 0;
        float startTime = TimeManager.realtimeSinceStartup;
        while (true)
        {
            delayTime = TimeManager.realtimeSinceStartup - startTime;
            if( delayTime > 0.5f)
            {
                break;
            }
            yield return null;
        }
        trainingDoneActions.Dequeue();
        TrainingSlotInfo info = new TrainingSlotInfo(EpicTales.s_Instance.trainingProductionDic[recvArg.Slot]);
        // The hero's new values go onto the shared BaseObj before SetProductInfo runs, because
        // SetDonePoint reads the hero's done count.
        info.baseObj.m_iTrainingPt = recvHero.TrainingPt;
        info.baseObj.m_iTraining = recvHero.HeroTraining;
        info.baseObj.m_iCurrentDoneTraininCount = recvHero.HeroTraining;
        info.doneBtnActivate = true;
        DBG.Log("inc training count: " + trainingCount);
        // SetProductInfo writes the reply into the shared dictionary, and RefreshScollerInfo then
        // rebuilds the list from it, so the temporary info object is not kept.
        info.SetProductInfo(recvArg);
        EpicTales.s_Instance.SetProductionTrainingInfo(recvArg);
        RefreshScollerInfo();
    }

    public void ShowDirectHeroQuestion(int vnum)
    {
        if (questionPopup != null)
        {
            questionPopup.SettingPopup(vnum, DoDirectHero, 2104);
        }
    }

    /// <summary>
    /// The hero is selected and the school popup hidden only when the hero select canvas exists and
    /// is active after ShowMenu.
    /// </summary>
    public void DoDirectHero(int goTarget)
    {
        detailPopup.gameObject.SetActive(false);
        UIManager.s_Instance.ShowMenu(MENUNAME_E.HeroSelectCanvas);
        if (UIManager.s_Instance.m_HeroSelectCanvas != null && UIManager.s_Instance.m_HeroSelectCanvas.gameObject.activeSelf)
        {
            var selectHero = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[goTarget];
            UIManager.s_Instance.m_HeroSelectCanvas.SelectHero(true, selectHero);
            UIManager.s_Instance.HidePopup(POPUPNAME_E.TrainingSchoolPopup);
        }
    }

    /*
     * 2019.05.30 히어로 수련 슬롯 오픈 기능 추가
     */
    public void ShowUnlockQuestion(int slotNum)
    {
        // Slots 0 to 2 can be asked for directly. For a higher slot every lower-numbered slot must
        // already be open; for example, slot 4 needs slots 0 to 3 open, or notice 2123 is shown.
        if(slotNum > 2)
        {
            for (int i = 0; i < slotNum; i++)
            {
                if (EpicTales.s_Instance.trainingProductionDic[i].LockOpen == false)
                {
                    UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup, false);
                    UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(2123));
                    return;
                }
            }
        }
        
        if (questionPopup != null)
        {
            questionPopup.SettingPopup(slotNum, DoOpenSlot, 2115);
        }
    }

    public void DoOpenSlot(int selectIdx)
    {
        TrainingSlotInfo slotInfo = new TrainingSlotInfo(EpicTales.s_Instance.trainingProductionDic[selectIdx]);
        // A temporary slot object gives the fee for this slot; with too few gems the request is
        // never sent.
        if (EpicTales.s_Instance.m_iGem < slotInfo.needSlotOpenGemFee)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
            UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gem);
            return;
        }
        if (NetworkMgr.IsConnected())
        {
            StartCoroutine(CoDoOpenSlot(selectIdx));
        }
        else
        {
            DBG.LogError("not connected netwrok");
            OnRecvOpenSlot(null, EpicTales.s_Instance.m_iGem);
        }
    }

    IEnumerator CoDoOpenSlot(int selectIdx)
    {
        var result = NetworkMgr.GameServer.SendOPREncrypted<SvrProductionTraining, int>("sendOpenTrainingOPR", (byte)selectIdx);
        yield return result.WaitUntilDoneWithLoadingBar();
        if (result.IsSucceeded)
        {
            OnRecvOpenSlot(result.Result1, result.Result2);
        }
        else
        {
            EpicTales.s_Instance.ProductionTrainingErrorCheck(result.ReturnCode);
        }
    }

    private void OnRecvOpenSlot(SvrProductionTraining recvArg, int newGem)
    {
        // A null result, passed when the client is offline, leaves the slot as it is.
        TrainingSlotInfo slotInfo = recvArg != null ? new TrainingSlotInfo(EpicTales.s_Instance.trainingProductionDic[recvArg.Slot]) : null;

        if (recvArg != null)
        {
            // isOpen is set before SetProductInfo because that method copies isOpen into the
            // shared LockOpen.
            slotInfo.isOpen = true;
            slotInfo.SetProductInfo(recvArg);   
            EpicTales.s_Instance.SetProductionTrainingInfo(recvArg);
        }

        // The gem total is replaced with the server's value, or with the unchanged local value
        // when offline.
        EpicTales.s_Instance.m_iGem = newGem;
        RefreshScollerInfo();
    }

    public void DoCompleteNow(int slotNum)
    {
        questionPopup.SettingPopup(slotNum, CompleteNow, 2116);
    }

    /*
     * 2019.06.04 수련 보류중인 기능을 진행합니다.
     */
    public void CompleteNow(int slotNum)
    {
        // The scroller index equals the slot number, as RefreshScollerInfo arranges.
        TrainingSlotInfo slotInfo = scroller[slotNum] as TrainingSlotInfo;

        // A slot that has already finished just closes the question dialog, so no gems are spent.
        if (slotInfo.CurrentState == TrainingSlotInfo.SlotState.Done)
        {
            questionPopup.ClickCancel();
            return;
        }

        if (UIManager.s_Instance.m_TrainingShcoolPopup != null)
        {
            // The fee is checked against the local timer estimate; the server reply then sets the
            // real gem total. When offline, nothing is sent and nothing changes.
            if (EpicTales.s_Instance.m_iGem < slotInfo.NowCompleteFee)
            {
                DBG.Log("need completeFee: " + slotInfo.NowCompleteFee);
                UIManager.s_Instance.ShowPopup(POPUPNAME_E.TermsNotSatisfyPopup, false);
                UIManager.s_Instance.m_TermsNotSatisfyPopup.SettingPopup(TermsNotSatisfyKind_E.Gem);
                return;
            }

            if (NetworkMgr.IsConnected())
            {
                StartCoroutine(CoCompleteNow(slotNum));
            }
        }
    }

    IEnumerator CoCompleteNow(int slotNum)
    {
        var result = NetworkMgr.GameServer.SendOPREncrypted<SvrProductionTraining, HeroInfo, int>("sendNowTrainingOPR", (byte)slotNum);
        yield return result.WaitUntilDoneWithLoadingBar();
        if (result.IsSucceeded)
        {
            LanberexService.SendClearNotification(slotNum + 6);
            OnRecvDoCompleteNow(result.Result1, result.Result2, result.Result3);    
        }
        else
        {
            EpicTales.s_Instance.ProductionTrainingErrorCheck(result.ReturnCode);
        }
    }

    private void OnRecvDoCompleteNow(SvrProductionTraining recvArg, HeroInfo heroResult, int newGem)
    {
        // Updates the existing list item in place; RefreshAll only redraws the items and does not
        // rebuild them from the dictionary.
        TrainingSlotInfo slotInfo = scroller[recvArg.Slot] as TrainingSlotInfo;

        if (recvArg != null)
        {
            slotInfo.baseObj.m_iTrainingPt = heroResult.TrainingPt;
            slotInfo.SetProductInfo(recvArg);
            EpicTales.s_Instance.SetProductionTrainingInfo(recvArg);
        }
        EpicTales.s_Instance.m_iGem = newGem;
        UIManager.s_Instance.m_TrainingShcoolPopup.scroller.RefreshAll();
        EpicTales.s_Instance.SetRetention("Buy_Training");
    }

    public void CloseQuestionPopup()
    {
        questionPopup.ClickCancel();
    }
}
