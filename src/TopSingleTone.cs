using UnityEngine;

/// <summary>
/// Top singletone
/// </summary>
public class TopSingleTone : MonoBehaviour
{
    public static TopSingleTone s_Instance = null;

    //AWAKE
    void Awake( )
    {
        //Keep only a single instance of the object.
        if( s_Instance != null && s_Instance != this )
        {
            Destroy( gameObject );
            return;
        }

        s_Instance = this;

        DontDestroyOnLoad( this );
        Instantiate( Resources.Load( "Prefabs/EpicTales/EpicTales" ));
    }

    // Use this for initialization
    void Start ()
    {

    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
