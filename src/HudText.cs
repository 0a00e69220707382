/*
 * Floating text labels for a HUD panel, pooled and animated over time. Add takes an Entry from
 * Create, which reuses a pooled label or builds a Text with an Outline under hudMgr.TextObj, then
 * sets its colour, text and timing and keeps mList sorted by movementStart. Each frame, Update
 * refreshes the curve end times, and UpdateTransform drives vertical offset, alpha and scale from
 * the three curves and returns finished entries to mUnused through Delete. Tagged entries stay at
 * scale 1 and can be rewritten or removed later by tag. Update relies on OnEnable having filled
 * the key arrays.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HudText : MonoBehaviour
{
    /// <summary>
    /// time is when the entry becomes live, which is creation plus delay. stay holds the entry in
    /// place before it moves, and movementStart is their sum, the clock for offset, alpha and
    /// removal.
    /// </summary>
    protected class Entry
    {
        public float time;

        public float stay;

        public float offset;

        public Text label;

        public Outline outLine;

        public float randomX;

        public float size = 1f;

        public object tag;

        public float val;

        public float movementStart
        {
            get
            {
                return this.time + this.stay;
            }
        }
    }

    public HudMgr hudMgr;

    protected float time;

    /// <summary>
    /// Snapshots of the curve keys taken in OnEnable; Update uses only their last key times, so
    /// curve edits after enabling change evaluation but not totalEnd.
    /// </summary>
    private Keyframe[] offsets;

    private Keyframe[] alphas;

    private Keyframe[] scales;

    private float offsetEnd;

    private float alphaEnd;

    private float scalesEnd;

    /// <summary>
    /// The largest last-key time of the three curves, 3 seconds with the defaults; an entry is
    /// recycled once this much time has passed since its movementStart.
    /// </summary>
    protected float totalEnd;

    public Font font;

    /// <summary>
    /// Offset in local units against seconds since movementStart, rising from 0 to 40 over 3
    /// seconds by default.
    /// </summary>
    public AnimationCurve offsetCurve = new AnimationCurve(new Keyframe[]
    {
        new Keyframe(0f, 0f),
        new Keyframe(3f, 40f)
    });

    /// <summary>
    /// With the defaults, alpha stays at 1 through the stay and the first second of movement, then
    /// reaches 0 at 3 seconds.
    /// </summary>
    public AnimationCurve alphaCurve = new AnimationCurve(new Keyframe[]
    {
        new Keyframe(1f, 1f),
        new Keyframe(3f, 0f)
    });

    /// <summary>
    /// Scale multiplier against seconds since entry.time, reaching full size at 0.25 seconds by
    /// default.
    /// </summary>
    public AnimationCurve scaleCurve = new AnimationCurve(new Keyframe[]
    {
        new Keyframe(0f, 0f),
        new Keyframe(0.25f, 1f)
    });

    public int fontSize = 24;

    public Color heroFontColor = new Color(1f, 0f, 0f, 1f);

    public Color enemyFontColor = new Color(0f, 0f, 1f, 1f);

    public Color outLineColor = new Color(1f, 1f, 1f, 1f);

    public float outLineX = 0.6f;

    public float outLineY = -0.6f;

    public bool inverseOffset;

    public float offsetX;

    protected int counter;

    protected List<HudText.Entry> mList = new List<HudText.Entry>();

    protected List<HudText.Entry> mUnused = new List<HudText.Entry>();

    /// <summary>
    /// Orders entries by ascending movementStart, the order into which Add sorts mList.
    /// </summary>
    protected static int Comparison(HudText.Entry a, HudText.Entry b)
    {
        if (a.movementStart < b.movementStart)
        {
            return -1;
        }
        if (a.movementStart > b.movementStart)
        {
            return 1;
        }
        return 0;
    }

    public bool isVisible
    {
        get
        {
            return this.mList.Count != 0;
        }
    }

    /// <summary>
    /// Pooled labels are taken from the end of mUnused and reset to a 0.01 scale with their tag
    /// cleared. New labels are 200 by 32, centred, outlined and put on TextObj's layer. Every entry
    /// starts its clock at the current real time.
    /// </summary>
    private HudText.Entry Create()
    {
        if (this.mUnused.Count > 0)
        {
            HudText.Entry entry = this.mUnused[this.mUnused.Count - 1];
            this.mUnused.RemoveAt(this.mUnused.Count - 1);
            entry.time = TimeManager.realtimeSinceStartup;
            entry.label.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
            entry.label.gameObject.SetActive(true);
            entry.offset = 0f;
            if (this.hudMgr.charObj != null && this.hudMgr.charObj.bAbyssBoss)
            {
                entry.randomX = UnityEngine.Random.Range(-200f, 200f);
            }
            else
            {
                entry.randomX = 0f;
            }
            entry.tag = null;
            this.mList.Add(entry);
            return entry;
        }
        HudText.Entry entry2 = new HudText.Entry();
        entry2.time = TimeManager.realtimeSinceStartup;
        GameObject textObj = new GameObject();
        textObj.transform.SetParent(this.hudMgr.TextObj.gameObject.transform);
        textObj.transform.localPosition = base.gameObject.transform.localPosition;
        textObj.transform.localRotation = Quaternion.identity;
        textObj.transform.localScale = Vector3.one;
        Text text = textObj.AddComponent<Text>();
        textObj.GetComponent<RectTransform>().sizeDelta = new Vector2(200f, 32f);
        Outline outline = textObj.AddComponent<Outline>();
        outline.effectColor = this.outLineColor;
        outline.effectDistance = new Vector2(this.outLineX, this.outLineY);
        outline.useGraphicAlpha = false;
        text.alignment = TextAnchor.MiddleCenter;
        textObj.gameObject.layer = this.hudMgr.TextObj.gameObject.layer;
        entry2.label = text;
        entry2.outLine = outline;
        entry2.label.name = this.counter.ToString();
        text.font = this.font;
        text.fontSize = this.fontSize;
        if (this.hudMgr.charObj != null && this.hudMgr.charObj.bAbyssBoss)
        {
            entry2.randomX = UnityEngine.Random.Range(-200f, 200f);
        }
        else
        {
            entry2.randomX = 0f;
        }
        entry2.label.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        this.mList.Add(entry2);
        this.counter++;
        return entry2;
    }

    /// <summary>
    /// Recycling only hides the label; the Text object stays under TextObj for reuse.
    /// </summary>
    private void Delete(HudText.Entry ent)
    {
        this.mList.Remove(ent);
        this.mUnused.Add(ent);
        if (ent.label != null)
        {
            ent.label.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Does nothing while this component is disabled. Numeric input is rounded and signed: 12.6
    /// shows "+13", -4.4 shows "-4" and 0 shows "+0". Any other object shows its ToString and keeps
    /// a val of 0. Player targets use heroFontColor and others use enemyFontColor; Color.yellow
    /// overrides either only when hudMgr has a charObj.
    /// </summary>
    public virtual void Add(object obj, Color c, float delayDuration, float stayDuration, float sizeVal, object tag = null)
    {
        if (!base.enabled)
        {
            return;
        }
        bool flag = false;
        float num = 0f;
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
        HudText.Entry entry = this.Create();
        entry.stay = stayDuration;
        entry.time += delayDuration;
        if (this.hudMgr.charObj != null)
        {
            if (this.hudMgr.charObj.IsPlayer())
            {
                entry.label.color = this.heroFontColor;
            }
            else
            {
                entry.label.color = this.enemyFontColor;
            }
            if (c == Color.yellow)
            {
                entry.label.color = c;
            }
        }
        else
        {
            entry.label.color = this.enemyFontColor;
        }
        entry.val = num;
        // sizeVal is an offset from 1: 0 gives normal size and 0.5 gives 1.5 times.
        entry.size = 1f * (sizeVal + 1f);
        entry.tag = tag;
        if (flag)
        {
            entry.label.text = ((num >= 0f) ? ("+" + Mathf.RoundToInt(entry.val)) : Mathf.RoundToInt(entry.val).ToString());
        }
        else
        {
            entry.label.text = obj.ToString();
        }
        this.mList.Sort(new Comparison<HudText.Entry>(HudText.Comparison));
    }

    private void Awake()
    {
        // Replaces any assigned hudMgr with the HudMgr on the parent object.
        this.hudMgr = base.gameObject.transform.parent.GetComponent<HudMgr>();
    }

    private void Update()
    {
        this.time = TimeManager.realtimeSinceStartup;
        this.offsetEnd = this.offsets[this.offsets.Length - 1].time;
        this.alphaEnd = this.alphas[this.alphas.Length - 1].time;
        this.scalesEnd = this.scales[this.scales.Length - 1].time;
        // With the default curves this is max(0.25, 3, 3) = 3.
        this.totalEnd = Mathf.Max(this.scalesEnd, Mathf.Max(this.offsetEnd, this.alphaEnd));
        this.UpdateTransform();
    }

    /// <summary>
    /// Iterates from the end so Delete can remove the current entry without skipping any. The
    /// outline's alpha follows the label's, so both fade together.
    /// </summary>
    protected virtual void UpdateTransform()
    {
        for (int i = this.mList.Count; i > 0; i--)
        {
            HudText.Entry entry = this.mList[i - 1];
            float num = this.time - entry.movementStart;
            entry.offset = this.offsetCurve.Evaluate(num);
            if (entry.label != null)
            {
                entry.label.color = new Color(entry.label.color.r, entry.label.color.g, entry.label.color.b, this.alphaCurve.Evaluate(num));
            }
            if (entry.outLine != null)
            {
                entry.outLine.effectColor = new Color(entry.outLine.effectColor.r, entry.outLine.effectColor.g, entry.outLine.effectColor.b, this.alphaCurve.Evaluate(num));
            }
            // Before a delayed entry's time, the scale curve sits at its first key, 0 by default,
            // so the label is held at the 0.001 floor until it appears.
            float num2 = this.scaleCurve.Evaluate(this.time - entry.time) * entry.size;
            if (num2 < 0.001f)
            {
                num2 = 0.001f;
            }
            // Tagged entries ignore the scale curve and size and stay at 1; they are still removed
            // after totalEnd.
            if (entry.tag != null)
            {
                num2 = 1f;
            }
            if (entry.label != null)
            {
                entry.label.transform.localScale = new Vector3(num2, num2, num2);
            }
            if (num > this.totalEnd)
            {
                this.Delete(entry);
            }
            else if (entry.label != null)
            {
                entry.label.enabled = true;
            }
        }
        float y = 0f;
        for (int i = this.mList.Count; i > 0; i--)
        {
            HudText.Entry entry = this.mList[i - 1];
            if (!(entry.label == null))
            {
                y = entry.offset;
                y = (this.inverseOffset ? (-y) : y);
                entry.label.transform.localPosition = new Vector3(entry.randomX, y, 0f);
            }
        }
    }

    /// <summary>
    /// Every active entry is hidden and pooled, so nothing survives a disable.
    /// </summary>
    private void OnDisable()
    {
        for (int i = this.mList.Count; i > 0; i--)
        {
            HudText.Entry ent = this.mList[i - 1];
            this.Delete(ent);
        }
    }

    protected virtual void OnEnable()
    {
        this.offsets = this.offsetCurve.keys;
        this.alphas = this.alphaCurve.keys;
        this.scales = this.scaleCurve.keys;
    }

    /// <summary>
    /// Drops every active entry from mList without hiding its label or adding it to mUnused.
    /// </summary>
    public void DelTextList()
    {
        int count = this.mList.Count;
        for (int i = 0; i < count; i++)
        {
            this.mList.RemoveAt(0);
        }
    }

    /// <summary>
    /// Every entry whose tag equals the given one is updated, so entries sharing a tag all change.
    /// A non-numeric value replaces only the text and leaves val as it was.
    /// </summary>
    public void SetGuiTextByTag(object tag, object guiValue)
    {
        bool flag = false;
        float num = 0f;
        if (guiValue is float)
        {
            flag = true;
            num = (float)guiValue;
        }
        else if (guiValue is int)
        {
            flag = true;
            num = (float)((int)guiValue);
        }
        for (int i = 0; i < this.mList.Count; i++)
        {
            if (this.mList[i].tag != null)
            {
                if (this.mList[i].tag.Equals(tag))
                {
                    if (flag)
                    {
                        // The stored val is replaced by the new guiValue and the text is rebuilt
                        // from it.
                        this.mList[i].val = num;
                        this.mList[i].label.text = ((num >= 0f) ? ("+" + Mathf.RoundToInt(this.mList[i].val)) : Mathf.RoundToInt(this.mList[i].val).ToString());
                    }
                    else
                    {
                        this.mList[i].label.text = guiValue.ToString();
                    }
                }
            }
        }
    }

    public void RemoveGuiTextByTag(object tag)
    {
        for (int i = 0; i < this.mList.Count; i++)
        {
            if (this.mList[i].tag != null && this.mList[i].tag.Equals(tag))
            {
                this.Delete(this.mList[i]);
                // Delete shifted the following entry into slot i, so the index steps back to
                // examine it.
                i--;
            }
        }
    }
}
