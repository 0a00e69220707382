/*
 * Copies StartColor and EndColor onto the attached LineRenderer every frame, both while playing
 * and in the editor, so color edits show at once.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(LineRenderer))]
public class Fx_LineColor : MonoBehaviour {
    public Color StartColor;
    public Color EndColor;

    LineRenderer line;

    private void Start()
    {
        if (Application.isPlaying)
        {
            line = GetComponent<LineRenderer>();            
        }
    }

    private void Update()
    { 
        if (Application.isPlaying)
        {
            line.SetColors(StartColor, EndColor);                    
        }
        else
        {
            // The cached field is only set in play mode, so edit mode looks up the component each
            // frame.
            GetComponent<LineRenderer>().SetColors(StartColor, EndColor);
        }                    
    }    
}
