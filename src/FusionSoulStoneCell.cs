/*
 * Draws one reusable scroller cell for a soul stone in the fusion inventory or sell popup.
 * OnVisible copies the cell info in and draws it. A tap toggles selection through whichever of the
 * two popups is active. A press held past mf_DelayTime opens the stone's info popup until the next
 * mouse release. Drags are passed on to the enclosing ScrollRect so the list still scrolls. Flags
 * shared by the event handlers and Update decide which of these paths runs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FusionSoulStoneCell : EventTrigger
{
    public Image mi_Icon;					// 아이콘.
    public Image mi_Frame;					// 프레임
    public Image mi_Quality;				// 품질.
    public Text mt_Reinforce;				// 강화도.

    public Image mi_SlotAmuletIcon;         // 부위 표시되는 아이콘.(동조의 보석에서만 보인다.)

    public GameObject mg_Select;

    /// <summary>
    /// Passed back to the popup's SelectCell and DetachCell, which use it as the scroller index.
    /// </summary>
    int mi_Index;							// 인덱스 (서버에 보낼 때 slotKey로 보낸다.)
    ProtoSoulStone m_ProtoSoulStone;
    SoulStoneElement m_SoulStoneElement;

    ScrollRect m_ScrollRect;				// (드래그 시 사용)스크롤 뷰 정보
    bool mb_PressInfo = false;				// 정보창 출력 여부.
    float mf_DelayTime = 0.5f;		        // 딜레이
    bool mb_DragState = false;              // 드래그 상태... 이오인토는 화면의 밖이여도 해당 Up이 작동하는데 이를 막기 위함...

    bool mb_isViewSoulStoneInfo = false;    // 동조의 보석 정보 띄운 상태( 터치온 상태에서 움직임을 무시 )
    /// <summary>
    /// Seconds held so far; Update adds to it only while mb_PressInfo is set, and it is reset on
    /// each pointer down and when the long press fires.
    /// </summary>
    float mf_Frame = 0f;

    public void OnVisible( SoulStoneCellInfo info ) 
    {
        SettingCell( info );
    }

    void SettingCell( SoulStoneCellInfo info ) 
    {
        if( m_ScrollRect == null ) 
        {
            // Cached on first use from the grandparent transform; the drag handlers depend on it,
            // so the cell must sit two levels below a ScrollRect.
            m_ScrollRect = transform.parent.parent.GetComponent<ScrollRect>();
        }

        mi_Index = info.mi_Index;
        m_ProtoSoulStone = info.m_ProtoSoulStone;

        mi_SlotAmuletIcon.sprite = EpicTales.s_Instance.getAmuletIcon( m_ProtoSoulStone.soulStoneElement.SoulStoneSlot );
        mi_Icon.sprite = EpicTales.s_Instance.getSoulStoneIcon( m_ProtoSoulStone.soulStoneElement.SoulStoneIcon );
        mi_Frame.sprite = EpicTales.s_Instance.getSoulStoneFrame( m_ProtoSoulStone.grade );

        // The reinforce label is hidden first so a redrawn cell does not keep an earlier count; it
        // is shown only for totals above zero.
        mt_Reinforce.gameObject.SetActive( false ); 
        if( m_ProtoSoulStone.totalReinforce > 0 ) 
        {
            mt_Reinforce.gameObject.SetActive( true ); 
            mt_Reinforce.text = m_ProtoSoulStone.totalReinforce.ToString(); // 강화도.
        }
        
        // The selection marker mirrors info.mb_Select, and Click reads this marker to choose
        // between selecting and detaching.
        mg_Select.SetActive( info.mb_Select );

        mi_Quality.sprite = EpicTales.s_Instance.getMonsterGradeIcon( m_ProtoSoulStone.soulStoneElement.Quality ); // 등급 표시.

        m_SoulStoneElement = EpicTales.s_Instance.m_protoDataMgr.soulStoneElementDic[ m_ProtoSoulStone.vnum ]; 
    }
    
    public void Click( ) 
    {
        if ( mb_isViewSoulStoneInfo ) return;

        if ( mb_DragState ) return;

        // Clearing the press here keeps a quick tap from also opening the info popup in Update.
        mb_PressInfo = false;

        // Both popups are checked separately, so if both were active the same index would reach
        // each.
        if( mg_Select.activeSelf == false )
        {
            if ( UIManager.s_Instance.m_FusionSoulStoneInvenPopup != null && UIManager.s_Instance.m_FusionSoulStoneInvenPopup.gameObject.activeSelf == true ) 
            {
                UIManager.s_Instance.m_FusionSoulStoneInvenPopup.SelectCell( mi_Index );
            }
            if ( UIManager.s_Instance.m_SoulStoneSellPopup != null && UIManager.s_Instance.m_SoulStoneSellPopup.gameObject.activeSelf == true )
            {
                UIManager.s_Instance.m_SoulStoneSellPopup.SelectCell( mi_Index );
            }
        }
        else
        {
            if ( UIManager.s_Instance.m_FusionSoulStoneInvenPopup != null && UIManager.s_Instance.m_FusionSoulStoneInvenPopup.gameObject.activeSelf == true ) 
            {
                UIManager.s_Instance.m_FusionSoulStoneInvenPopup.DetachCell( mi_Index );
            }
            if ( UIManager.s_Instance.m_SoulStoneSellPopup != null && UIManager.s_Instance.m_SoulStoneSellPopup.gameObject.activeSelf == true ) 
            {
                UIManager.s_Instance.m_SoulStoneSellPopup.DetachCell( mi_Index );
            }
        }
    }
    
    public override void OnBeginDrag( PointerEventData data )
    {
        mb_PressInfo = false;
        mb_DragState = true; // 정보창... open중일 때 .. event up이ㅣ동작해서 이를 막는다...
        // The drag flag is updated before the info-view check, so Click ignores input during any
        // drag, even one the open info popup keeps from scrolling the list.
        if ( mb_isViewSoulStoneInfo ) return;
        m_ScrollRect.OnBeginDrag(data);
    }

    public override void OnDrag( PointerEventData data ) 
    {
        mb_PressInfo = false;
        if ( mb_isViewSoulStoneInfo ) return;
        m_ScrollRect.OnDrag(data);
    }

    public override void OnEndDrag( PointerEventData data )
    {
        mb_PressInfo = false;
        mb_DragState = false; // 정보창... open중일 때 .. event up이ㅣ동작해서 이를 막는다...
        if ( mb_isViewSoulStoneInfo ) return;
        m_ScrollRect.OnEndDrag(data);
    }

    public override void OnPointerDown( PointerEventData data ) 
    {
        mb_PressInfo = true;
        mf_Frame = 0f;
    }
    
    // 정보창을 닫을 때 를 위해...
    void Update() 
    {
        // While info is shown, the next left-button release anywhere closes it and clears the
        // flag, so taps and drags work again.
        if ( mb_isViewSoulStoneInfo ) 
        {
            if ( Input.GetMouseButtonUp( 0 ) ) 
            {
                mb_isViewSoulStoneInfo = false;
                if ( UIManager.s_Instance.m_FusionSoulStoneInvenPopup != null && UIManager.s_Instance.m_FusionSoulStoneInvenPopup.gameObject.activeSelf == true ) 
                {
                    UIManager.s_Instance.m_FusionSoulStoneInvenPopup.HideSoulStoneInfoPopup( );  
                }
                if ( UIManager.s_Instance.m_SoulStoneSellPopup != null && UIManager.s_Instance.m_SoulStoneSellPopup.gameObject.activeSelf == true )
                {
                    UIManager.s_Instance.m_SoulStoneSellPopup.HideSoulStoneInfoPopup( );
                }
            }
        }

        if( mb_PressInfo == false ) return;
        
        mf_Frame += Time.deltaTime;

        // With mf_DelayTime 0.5, a press held just over half a second fires once; clearing the
        // press flag stops it firing again until the next pointer down.
        if( mf_Frame > mf_DelayTime ) 
        {
            mf_Frame = 0f;
            mb_PressInfo = false;
            mb_isViewSoulStoneInfo = true;
            if ( UIManager.s_Instance.m_FusionSoulStoneInvenPopup != null && UIManager.s_Instance.m_FusionSoulStoneInvenPopup.gameObject.activeSelf == true ) 
            {
                UIManager.s_Instance.m_FusionSoulStoneInvenPopup.ShowSoulStoneInfoPopup( transform, m_ProtoSoulStone );
            }
            if ( UIManager.s_Instance.m_SoulStoneSellPopup != null && UIManager.s_Instance.m_SoulStoneSellPopup.gameObject.activeSelf == true ) 
            {
                UIManager.s_Instance.m_SoulStoneSellPopup.ShowSoulStoneInfoPopup( transform, m_ProtoSoulStone );
            }
        }
    }

    public ProtoSoulStone GetProtoSoulStone()
    {
        return m_ProtoSoulStone;
    }
}
