/// <summary>
/// Eases an Image's fillAmount toward a target fraction: Update lerps Value toward NewValue by
/// Speed times deltaTime, clamps it to 0 to 1 and applies it, while UpdateValue sets the target.
/// </summary>
public class UIBarMgr : UnityEngine.MonoBehaviour
{
    public UnityEngine.UI.Image GuageBar; //fillAmount
    public float Value = 1;
    public float NewValue = 1;
    float Speed = 10;

    void Awake()
    {
        if (GuageBar != null)
            GuageBar.fillAmount = 0;
    }

    void Start()
    {

    }

    void Update()
    {
        if (GuageBar != null)
        {
            Value = UnityEngine.Mathf.Lerp(Value, NewValue, Speed * UnityEngine.Time.deltaTime);
            Value = UnityEngine.Mathf.Clamp(Value, 0, 1);
            GuageBar.fillAmount = Value;
        }
    }

    public void UpdateValue(float HP, float MaxHP)
    {
        // Example: an HP of 30 out of 120 gives a target of 0.25.
        NewValue = HP / MaxHP;
    }

    public void UpdateValue(float Percent)
    {
        NewValue = Percent;
    }
}
