/*
 * Positions a HUD panel over a character or a fallback object and forwards floating-text requests
 * to its HudText and HudImageText children. LateUpdate projects the target's position through
 * Camera.main into viewport space and back out through hudCamera, and destroys the panel once it
 * has no target. Damage text also shows hitGauge for three seconds, counted down in Update. Alive
 * gates most text calls and, when cleared, hides the gauge and the damage text. ClickFinal
 * triggers the character's final skill while a battle is playing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class HudMgr : MonoBehaviour
{
    public CharObj charObj;

    public GameObject hudDestObj;

    public Image image;

    public GameObject TextObj;

    public Sprite playerSpr;

    public Sprite monsterSpr;

    public HudText myDamageText;

    public HudText myHealText;

    public HudText myManaText;

    public HudText myText;

    public HudText mySkillText;

    public HudText myIncDmgText;

    public HudImageText mySkillCritDmgText;

    public HudImageText myMultiplyPointText;

    public GameObject hitGauge;

    public Camera hudCamera;

    private float showTime;

    private bool _alive = true;

    /// <summary>
    /// Setting false hides the gauge and the damage channel; setting true turns neither back on.
    /// </summary>
    public bool Alive
    {
        get
        {
            return this._alive;
        }
        set
        {
            this._alive = value;
            if (!value)
            {
                this.hitGauge.SetActive(false);
                this.myDamageText.gameObject.SetActive(false);
            }
        }
    }

    private void Awake()
    {
        this.hitGauge.SetActive(false);
    }

    /// <summary>
    /// With no charObj the player sprite is used, and a charObj that is neither player nor monster
    /// keeps the image's current sprite. hudCamera is looked up under the grandparent, so this
    /// panel must sit two levels below an object that holds that camera.
    /// </summary>
    private void Start()
    {
        if (this.charObj != null)
        {
            if (this.charObj.IsPlayer())
            {
                this.image.sprite = this.playerSpr;
            }
            else if (this.charObj.IsMonster())
            {
                this.image.sprite = this.monsterSpr;
            }
        }
        else
        {
            this.image.sprite = this.playerSpr;
        }
        this.hudCamera = base.gameObject.transform.parent.parent.GetComponentInChildren<Camera>();
    }

    /// <summary>
    /// showTime starts at 0, so the first frame drives it negative and hides the gauge; after that
    /// the countdown runs only once AddDamageText sets it to 3.
    /// </summary>
    private void Update()
    {
        if (this.showTime >= 0f)
        {
            this.showTime -= Time.deltaTime;
            if (this.showTime < 0f)
            {
                this.hitGauge.SetActive(false);
                return;
            }
        }
    }

    /// <summary>
    /// Without hudPoint the panel sits 1.7 units above the character's transform; with it,
    /// hudPoint's local y is used as the height. z is zeroed before the viewport point is converted
    /// back through hudCamera.
    /// </summary>
    private void LateUpdate()
    {
        if (this.charObj != null)
        {
            Vector3 a = Vector3.zero;
            if (this.charObj.hudPoint == null)
            {
                a = Camera.main.WorldToViewportPoint(this.charObj.gameObject.transform.position + Vector3.up * 1.7f);
            }
            else
            {
                a = Camera.main.WorldToViewportPoint(this.charObj.gameObject.transform.position + Vector3.up * this.charObj.hudPoint.localPosition.y);
            }
            a.z = 0f;
            base.transform.position = this.hudCamera.ViewportToWorldPoint(a);
        }
        else if (this.hudDestObj != null)
        {
            Vector3 a = Vector3.zero;
            a = Camera.main.WorldToViewportPoint(this.hudDestObj.transform.position + Vector3.up * 1.7f);
            a.z = 0f;
            base.transform.position = this.hudCamera.ViewportToWorldPoint(a);
        }
        else if (this.hudDestObj == null)
        {
            // Reached only when both charObj and hudDestObj are null.
            UnityEngine.Object.Destroy(base.gameObject);
        }
    }

    /// <summary>
    /// Clears the active list of each text channel except myMultiplyPointText.
    /// </summary>
    private void OnDestroy()
    {
        this.myDamageText.DelTextList();
        this.myHealText.DelTextList();
        this.myManaText.DelTextList();
        this.myText.DelTextList();
        this.mySkillText.DelTextList();
        this.myIncDmgText.DelTextList();
        this.mySkillCritDmgText.DelTextList();
    }

    /// <summary>
    /// Image.fillAmount takes a fraction from 0 to 1.
    /// </summary>
    public void SetPoint(float point)
    {
        this.image.fillAmount = point;
    }

    public void AddDamageText(object numberOrText, Color color, float delayTime, float stayTime, float size)
    {
        if (this.Alive)
        {
            this.myDamageText.Add(numberOrText, color, delayTime, stayTime, size, null);
            // Abyss-boss targets get the damage text without the hit gauge or its countdown.
            if (this.charObj == null || !this.charObj.bAbyssBoss)
            {
                this.showTime = 3f;
                this.hitGauge.SetActive(true);
            }
        }
    }

    public void AddHealText(object numberOrText, Color color, float delayTime, float stayTime, float size)
    {
        if (this.Alive)
        {
            this.myHealText.Add(numberOrText, color, delayTime, stayTime, size, null);
        }
    }

    public void AddManaText(object numberOrText, Color color, float delayTime, float stayTime, float size)
    {
        if (this.Alive)
        {
            this.myManaText.Add(numberOrText, color, delayTime, stayTime, size, null);
        }
    }

    public void AddText(object numberOrText, Color color, float delayTime = 0f, float stayTime = 0f, float size = 0f)
    {
        if (this.Alive)
        {
            this.myText.Add(numberOrText, color, delayTime, stayTime, size, null);
        }
    }

    public void AddSkillText(object numberOrText, Color color, float delayTime = 0f, float stayTime = 0f, float size = 0f)
    {
        if (this.Alive)
        {
            this.mySkillText.Add(numberOrText, color, delayTime, stayTime, size, null);
        }
    }

    public void AddIncDmgText(object numberOrText, Color color, float delayTime, float stayTime, float size)
    {
        if (this.Alive)
        {
            this.myIncDmgText.Add(numberOrText, color, delayTime, stayTime, size, null);
        }
    }

    public void AddTagText(object numberOrText, Color color, float delayTime, float stayTime, float size, object tag)
    {
        if (this.Alive)
        {
            this.myText.Add(numberOrText, color, delayTime, stayTime, size, tag);
        }
    }

    /// <summary>
    /// Uses the skill channel and, unlike AddSkillText, ignores Alive; the same holds for
    /// AddSkillCirtDmgText and AddMulPointText.
    /// </summary>
    public void AddPointText(object numberOrText, Color color, float delayTime, float stayTime, float size)
    {
        this.mySkillText.Add(numberOrText, color, delayTime, stayTime, size, null);
    }

    public void AddSkillCirtDmgText(object numberOrText, object addNumber, Color color, float delayTime, float stayTime, float size)
    {
        this.mySkillCritDmgText.Add(numberOrText, addNumber, color, delayTime, stayTime, size, null);
    }

    /// <summary>
    /// The image channel shows one persistent number equal to mul minus one, so 2 shows 1.
    /// </summary>
    public void AddMulPointText(int mul)
    {
        this.myMultiplyPointText.Add(mul - 1);
    }

    /// <summary>
    /// Removal and update by tag reach only entries added through AddTagText, because myText is the
    /// only channel given a tag.
    /// </summary>
    public void RemoveTagText(object tag)
    {
        this.myText.RemoveGuiTextByTag(tag);
    }

    public void SetTagText(object tag, object guiValue)
    {
        this.myText.SetGuiTextByTag(tag, guiValue);
    }

    /// <summary>
    /// With no BattleMgr instance the click is not blocked; with one, the click is ignored unless a
    /// battle is playing. For a charObj with m_iVnum 208 whose glaurungFinal is set, the click ends
    /// that phase through GlaurungObj instead of starting the FINAL skill.
    /// </summary>
    public void ClickFinal()
    {
        if (BattleMgr.s_Instance != null)
        {
            if (!BattleMgr.s_Instance.IsPlaying())
            {
                return;
            }
        }
        if (this.charObj != null)
        {
            if (this.charObj.m_iVnum == 208 && this.charObj.glaurungFinal)
            {
                GlaurungObj glaurungObj = this.charObj as GlaurungObj;
                glaurungObj.GlaurungFinalEnd();
            }
            else
            {
                this.charObj.StartUserSkill(this.charObj, eSkillType.FINAL);
            }
        }
    }
}
