/*
 * Shows numbers as sprite digits instead of Text labels, reusing HudText's timing, pooling lists
 * and curves. Each entry owns a GameObject with an AutoMakeSpriteNumber laid out by a one-row
 * GridLayoutGroup. Entries come from Create, are animated each frame by UpdateTransform through
 * HudText.Update, and go back to mUnused through Delete. The seven-argument Add makes timed
 * entries that are recycled once the curves finish. Add(int) keeps one persistent entry and sets
 * isInfinite, after which UpdateTransform recycles nothing and OnDisable and OnEnable only hide
 * and reshow the sprites.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HudImageText : HudText
{
    /// <summary>
    /// Entry whose digits are drawn by an AutoMakeSpriteNumber; UpdateTransform, Create, Delete and
    /// OnDisable cast every mList item to this type.
    /// </summary>
    protected class ImgEntry : HudText.Entry
    {
        public AutoMakeSpriteNumber numSprite;
    }

    protected class SingleImgEntry : HudText.Entry
    {
        public UIImageFont numSprite;
    }

    public Vector2 imgCellSize;

    /// <summary>
    /// Set by Add(int) and cleared nowhere in this class; while true, UpdateTransform deletes no
    /// entry and disabling hides entries instead of pooling them.
    /// </summary>
    private bool isInfinite;

    public ImageFontKind_E imgFontKind = ImageFontKind_E.BigNum;

    /// <summary>
    /// The one entry reused by every Add(int) call, created on the first call with a stay of zero.
    /// </summary>
    private ImgEntry singleEntry;

    /// <summary>
    /// Both obj and obj2 must be a boxed int or float, or the call does nothing. The digits shown
    /// are the truncated absolute value, so an obj of -12.7 shows 12. A nonzero obj2 selects the
    /// two-number overload of SetSpriteNumber, and zero selects the single-number one.
    /// </summary>
    public void Add(object obj, object obj2, Color c, float delayDuration, float stayDuration, float sizeVal, object tag = null)
    {
        if (!base.gameObject.activeInHierarchy)
        {
            return;
        }
        bool flag = false;
        float num = 0f;
        float num2 = 0f;
        if (obj is float)
        {
            flag = true;
            num = (float)obj;
        }
        else if (obj is int)
        {
            flag = true;
            num = (float)((int)obj);
        }
        else
        {
            return;
        }
        if (obj2 is float)
        {
            num2 = (float)obj2;
        }
        else if (obj2 is int)
        {
            num2 = (float)((int)obj2);
        }
        else
        {
            return;
        }
        ImgEntry imgEntry = this.Create();
        imgEntry.stay = stayDuration;
        // Create stamps time with the current real time, so the delay pushes both the scale
        // animation and movementStart later.
        imgEntry.time += delayDuration;
        imgEntry.val = num;
        // sizeVal is an offset from 1, so 0.5 gives a size of 1.5.
        imgEntry.size = 1f * (sizeVal + 1f);
        if (Mathf.Abs(num2) > 0f)
        {
            imgEntry.numSprite.SetSpriteNumber(Mathf.Abs((int)num), Mathf.Abs((int)num2), false);
        }
        else
        {
            imgEntry.numSprite.SetSpriteNumber(Mathf.Abs((int)num), false);
        }
        // Keeps mList ordered by movementStart, as HudText.Add does.
        this.mList.Sort(new Comparison<HudText.Entry>(HudText.Comparison));
    }

    /// <summary>
    /// Shows a single persistent number; AddMulPointText passes the multiplier minus one, so 3
    /// shows 2. The sign is dropped, and nothing in this class removes the entry.
    /// </summary>
    public void Add(int obj)
    {
        if (!base.gameObject.activeInHierarchy)
        {
            return;
        }
        float val = (float)obj;
        // Setting this stops time-based removal for every entry of this component, including those
        // from the seven-argument Add.
        this.isInfinite = true;
        if (this.singleEntry == null)
        {
            this.singleEntry = this.Create();
            this.singleEntry.stay = 0f;
        }
        this.singleEntry.val = val;
        this.singleEntry.size = 1f;
        this.singleEntry.numSprite.SetSpriteNumber(Mathf.Abs((int)val), false);
    }

    protected override void UpdateTransform()
    {
        // Walks mList backwards so Delete can remove the current item without shifting the ones
        // still to visit.
        for (int i = this.mList.Count; i > 0; i--)
        {
            HudImageText.ImgEntry imgEntry = this.mList[i - 1] as HudImageText.ImgEntry;
            float num = this.time - imgEntry.movementStart;
            imgEntry.offset = this.offsetCurve.Evaluate(num);
            Keyframe keyframe = this.scaleCurve.keys[this.scaleCurve.length - 1];
            // Scale is refreshed only while the time since movementStart is before the last
            // scaleCurve key; after that the sprite keeps its last scale. During the stay period
            // that time is negative, so scaling continues through the stay.
            if (keyframe.time > num)
            {
                // Scale is timed from entry.time, not movementStart, and is clamped to 0.001 so it
                // never reaches zero while a delay holds the curve at its first key.
                float num2 = this.scaleCurve.Evaluate(this.time - imgEntry.time) * imgEntry.size;
                if (num2 < 0.001f)
                {
                    num2 = 0.001f;
                }
                if (imgEntry.tag != null)
                {
                    num2 = 1f;
                }
                imgEntry.numSprite.transform.localScale = new Vector3(num2, num2, num2);
            }
            // With the default curves totalEnd is 3, so a timed entry added with a delay of 0.5
            // and a stay of 1 is recycled 4.5 seconds after Add.
            if (num > this.totalEnd && !this.isInfinite)
            {
                this.Delete(imgEntry);
            }
            else
            {
                imgEntry.numSprite.gameObject.SetActive(true);
            }
        }
        // A second pass over the surviving entries places each one at its random X and curve
        // offset, mirrored vertically when inverseOffset is set.
        float y = 0f;
        for (int i = this.mList.Count; i > 0; i--)
        {
            HudImageText.ImgEntry imgEntry = this.mList[i - 1] as HudImageText.ImgEntry;
            y = imgEntry.offset;
            y = (this.inverseOffset ? (-y) : y);
            imgEntry.numSprite.transform.localPosition = new Vector3(imgEntry.randomX, y, 0f);
        }
    }

    /// <summary>
    /// Pops the most recently pooled entry when it is an ImgEntry; otherwise it logs and builds a
    /// new one, leaving that pool item in place. Reused entries are placed at the curve's start
    /// offset at once. New ones keep this component's own local position until the next
    /// UpdateTransform.
    /// </summary>
    private HudImageText.ImgEntry Create()
    {
        if (this.mUnused.Count > 0)
        {
            HudImageText.ImgEntry imgEntry = this.mUnused[this.mUnused.Count - 1] as HudImageText.ImgEntry;
            if (imgEntry != null)
            {
                this.mUnused.RemoveAt(this.mUnused.Count - 1);
                imgEntry.time = TimeManager.realtimeSinceStartup;
                imgEntry.offset = 0f;
                // For abyss-boss characters, numbers are spread horizontally by up to 200 units
                // either side; otherwise they are centred.
                if (this.hudMgr.charObj != null && this.hudMgr.charObj.bAbyssBoss)
                {
                    imgEntry.randomX = UnityEngine.Random.Range(-200f, 200f);
                }
                else
                {
                    imgEntry.randomX = 0f;
                }
                imgEntry.numSprite.gameObject.SetActive(true);
                float y = 0f;
                y = this.offsetCurve.Evaluate(0f);
                imgEntry.numSprite.transform.localPosition = new Vector3(imgEntry.randomX, y, 0f);
                this.mList.Add(imgEntry);
                return imgEntry;
            }
            DBG.Log(new object[]
            {
                "cast miss"
            });
        }
        HudImageText.ImgEntry imgEntry2 = new HudImageText.ImgEntry();
        imgEntry2.time = TimeManager.realtimeSinceStartup;
        // The object is named after the running counter, which grows only when a new entry is
        // built.
        GameObject numberObj = new GameObject(this.counter.ToString());
        numberObj.transform.SetParent(this.hudMgr.TextObj.gameObject.transform);
        numberObj.transform.localPosition = base.gameObject.transform.localPosition;
        numberObj.transform.localRotation = Quaternion.identity;
        numberObj.transform.localScale = Vector3.one;
        AutoMakeSpriteNumber autoMakeSpriteNumber = numberObj.AddComponent<AutoMakeSpriteNumber>();
        autoMakeSpriteNumber.m_Kind = this.imgFontKind;
        // One fixed row of imgCellSize cells with no spacing, so the digit images line up left to
        // right, centred.
        GridLayoutGroup gridLayoutGroup = numberObj.AddComponent<GridLayoutGroup>();
        gridLayoutGroup.padding = new RectOffset(0, 0, 0, 0);
        gridLayoutGroup.cellSize = this.imgCellSize;
        gridLayoutGroup.spacing = new Vector2(0f, 0f);
        gridLayoutGroup.startCorner = GridLayoutGroup.Corner.UpperLeft;
        gridLayoutGroup.startAxis = GridLayoutGroup.Axis.Horizontal;
        gridLayoutGroup.childAlignment = TextAnchor.MiddleCenter;
        gridLayoutGroup.constraint = GridLayoutGroup.Constraint.FixedRowCount;
        gridLayoutGroup.constraintCount = 1;
        imgEntry2.numSprite = autoMakeSpriteNumber;
        if (this.hudMgr.charObj != null && this.hudMgr.charObj.bAbyssBoss)
        {
            imgEntry2.randomX = UnityEngine.Random.Range(-200f, 200f);
        }
        else
        {
            imgEntry2.randomX = 0f;
        }
        this.mList.Add(imgEntry2);
        this.counter++;
        return imgEntry2;
    }

    /// <summary>
    /// The entry is added to mUnused even when Remove reports a failure, since both checks only
    /// log. Its sprite object is hidden and OffSpriteList is called on it.
    /// </summary>
    private void Delete(HudImageText.ImgEntry ent)
    {
        int count = this.mList.Count;
        bool flag = this.mList.Remove(ent);
        if (!flag)
        {
            DBG.LogWarning(new object[]
            {
                "remove fail"
            });
        }
        if (count <= this.mList.Count)
        {
            DBG.LogWarning(new object[]
            {
                "not deleted"
            });
        }
        this.mUnused.Add(ent);
        if (ent.numSprite != null)
        {
            ent.numSprite.gameObject.SetActive(false);
            ent.numSprite.OffSpriteList();
        }
        else
        {
            DBG.Log(new object[]
            {
                "not found numSprite" + ent.ToString()
            });
        }
    }

    /// <summary>
    /// Timed entries are returned to the pool. Once isInfinite is set, entries stay in mList and
    /// only their sprites are hidden, so OnEnable can show them again.
    /// </summary>
    private void OnDisable()
    {
        for (int i = this.mList.Count; i > 0; i--)
        {
            HudImageText.ImgEntry imgEntry = this.mList[i - 1] as HudImageText.ImgEntry;
            if (!this.isInfinite)
            {
                this.Delete(imgEntry);
            }
            else
            {
                imgEntry.numSprite.gameObject.SetActive(false);
            }
        }
    }

    protected override void OnEnable()
    {
        // base.OnEnable copies the curve keys that HudText.Update reads, so it runs first.
        base.OnEnable();
        if (this.isInfinite)
        {
            for (int i = this.mList.Count; i > 0; i--)
            {
                HudImageText.ImgEntry imgEntry = this.mList[i - 1] as HudImageText.ImgEntry;
                imgEntry.numSprite.gameObject.SetActive(true);
            }
        }
    }
}
