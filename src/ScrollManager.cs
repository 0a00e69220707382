/*
 * Holds the fields of a cell-based scroll component: cell size and spacing, a grid transform with
 * its cells, NPC and button objects and canvas groups; the class declares no methods, so nothing
 * here reads or writes them.
 */
using UnityEngine;

public class ScrollManager : MonoBehaviour
{	
    private bool mb_Start;
    private float mf_GridPos;
    private float mf_Value;
    private float mf_ValueY;
    private int mi_MovePosCount;
    private float mf_TargetValue;
    private bool mb_PressState;
    private float mf_UpPosValue;
    private int mi_Count;
    private bool mb_CountAddState;

    /// <summary>
    /// Defaults each cell to 1366 by 1366 units.
    /// </summary>
    public Vector2 mv2_CellSize = new Vector2(1366 , 1366);
    /// <summary>
    /// Public for other scripts but hidden from the Inspector.
    /// </summary>
    [HideInInspector]
    public int mi_NowSelectCharIndex;

    private float mf_DragTime;
    private float mf_DragFrame;

    private bool mb_FastDrageState;

    /// <summary>
    /// Fixed height value of 768 with no Inspector exposure.
    /// </summary>
    private float mf_HeightSize = 768f;
    private float SmoothTime = 0.025f;
    
    public GameObject[] mg_Npc;

    private CanvasGroup   m_MapBtn;
    private CanvasGroup   m_Info;
    private CanvasGroup   m_Alram;
    private CanvasGroup   m_SystemBtn;
    private CanvasGroup   m_GiftBtn;

    public CanvasGroup[]  m_CanvasGroup;

    public GameObject[]   mg_Btns;

    public Transform      mt_Grid;
    public Vector2        mv2_CellSpace;
    public Transform[]    mt_Cells;

    private bool          mb_CellCheck;
}
