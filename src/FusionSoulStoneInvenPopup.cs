/*
 * Lets the player pick soul stones from the inventory and exchange them on the server for points.
 * SettingPopup reads the current point total, clears the selection and rebuilds the scroller from
 * the sorted inventory. Cells call SelectCell and DetachCell with their scroller index, and these
 * keep mlst_SelectSlotKey and the pending bonus in step. ClickComplete sends the collected slot
 * keys, and mb_SendExchangePoint blocks closing and resending while the request runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Locus.NetMessage;

public class FusionSoulStoneInvenPopup : UIPopup 
{
    public Text mt_Point;
    public SoulStoneInfoPopup m_SoulStoneInfoPopup;
    public ReuseableScroller m_ReuseableScroller;

    /// <summary>
    /// mi_RealPoint is the point count held now; mi_AddPoint is the sum the selected stones would
    /// add.
    /// </summary>
    int mi_RealPoint;
    int mi_AddPoint;
    bool mb_SendExchangePoint = false;

    List<ProtoSoulStone> mlst_SoulStone = new List<ProtoSoulStone>();   // 영혼의 보석  리스트.
    List<long> mlst_SelectSlotKey = new List<long>();                   // 선택되어진 영혼의 보석 리스트 (증표로 교환 시 사용)
    
    public void HidePopup() 
    {
        if( mb_SendExchangePoint ) return;

        m_ReuseableScroller.Clear();
        m_ReuseableScroller.ForceUpdate();

        UIManager.s_Instance.HidePopup( POPUPNAME_E.FusionSoulStoneInvenPopup );
    }

    // 팝업 활성화 시 정보 세팅.
    public void SettingPopup() 
    {
        m_SoulStoneInfoPopup.gameObject.SetActive( false );

        mi_RealPoint = EpicTales.s_Instance.m_ProductionFusion.mlst_AttributePoint[0]; // 0번째가 증표이다.
        mi_AddPoint = 0;
        mt_Point.text = string.Format( "{0}", mi_RealPoint );

        // 영혼의 보석 리스트를 만들고.
        mlst_SelectSlotKey.Clear();
        CreateSoulStone();
    }

    // 영혼의 보석 리스트.
    void CreateSoulStone() 
    {
        m_ReuseableScroller.Clear();

        EpicTales.s_Instance.setQualitySortSoulStoneInvenListLowSort();
        // The list is assigned, not copied, so scroller index i matches each stone's position in
        // the inventory list after the sort.
        mlst_SoulStone = EpicTales.s_Instance.mlst_SoulStoneInven;

        for( int i = 0; i < mlst_SoulStone.Count; i++ ) 
        {
            SoulStoneCellInfo info = new SoulStoneCellInfo();
            info.mi_Index = i;
            info.m_ProtoSoulStone = mlst_SoulStone[ i ];
            info.mb_Select = false;
            m_ReuseableScroller.Add( info );
        }
    }

    // 선택됨... 증표로 교환 예정.
    public void SelectCell( int index ) 
    {
        SoulStoneCellInfo info = (SoulStoneCellInfo)m_ReuseableScroller[ index ];
        long slotkey = info.m_ProtoSoulStone.slotKey;
        // An index must not be selected twice, or its key and points are added again; the cell
        // calls this only while its marker is off.
        mlst_SelectSlotKey.Add( slotkey );
        info.mb_Select = true;

        m_ReuseableScroller.RefreshIndex( index );

        mi_AddPoint += GetPoint( info.m_ProtoSoulStone );
        // Example: with 120 points held and stones worth 5 and 8 selected, the text reads "120
        // (+13)".
        mt_Point.text = string.Format( "{0} (+{1})", mi_RealPoint, mi_AddPoint );
    }

    // 선택 해제 됨... 증표 교환X
    public void DetachCell( int index ) 
    {
        SoulStoneCellInfo info = (SoulStoneCellInfo)m_ReuseableScroller[ index ];

        long slotkey = info.m_ProtoSoulStone.slotKey;
        // 리스트에서 제거.
        for( int i = 0; i < mlst_SelectSlotKey.Count; i++ ) 
        {
            if( slotkey == mlst_SelectSlotKey[ i ] ) 
            {
                mlst_SelectSlotKey.RemoveAt( i );
                break;
            }
        }
        info.mb_Select = false;

        m_ReuseableScroller.RefreshIndex( index );
        
        mi_AddPoint -= GetPoint( info.m_ProtoSoulStone );
        // Continuing the example, detaching the 8-point stone shows "120 (+5)", and detaching both
        // falls back to plain "120".
        if( mi_AddPoint > 0 ) 
        {
            mt_Point.text = string.Format( "{0} (+{1})", mi_RealPoint, mi_AddPoint );
        }
        else 
        {
            mt_Point.text = string.Format( "{0}", mi_RealPoint );
        }
    }

    // 해제된 squlStone의 포인트
    int GetPoint( ProtoSoulStone pss ) 
    {
        // Points come from the extraction table for the stone's quality, indexed by grade minus
        // one, so grade 1 reads the first entry.
        return EpicTales.s_Instance.m_protoDataMgr.fusionExtractionDataElement[ pss.soulStoneElement.Quality ].SoulStoneGradeDataList[ pss.grade - 1 ];
    }

    public void ClickCancel() 
    {
        // Cancel rebuilds the popup, which drops every selection and the pending bonus.
        SettingPopup();
    }

    // 증표로 교환(서버 통신).
    public void ClickComplete() 
    {
        if( mb_SendExchangePoint ) return;

        if ( !NetworkMgr.IsConnected() ) {
            UIManager.s_Instance.ShowPopup( POPUPNAME_E.NoticePopup, false );
            UIManager.s_Instance.m_NoticePopup.Setting( Translation.GetStr(99) );
            return;
        }

        // Set before the coroutine starts so a second press, or HidePopup, is ignored until the
        // request finishes.
        mb_SendExchangePoint = true;
        if( GoodsCanvas.s_Instance != null ) 
        {
            GoodsCanvas.s_Instance.bNotClickEscape = true;
        }
        StartCoroutine( "coExchangePoint" );
    }
    
    IEnumerator coExchangePoint() 
    {
        var res = NetworkMgr.GameServer.SendOPREncrypted<SvrProductionFusion>( "sendProductionFusionExchangePoint", mlst_SelectSlotKey );
        yield return res.WaitUntilDoneWithLoadingBar();

        // A failed request plays no effect, so escape is released here; on success SettingMenu
        // releases it after the exchange effect.
        if( !res.IsSucceeded && GoodsCanvas.s_Instance != null ) 
        {
            GoodsCanvas.s_Instance.bNotClickEscape = false;
        }

        if( res.IsSucceeded ) 
        {
            EpicTales.s_Instance.SetProductionInfo( res.Result );

            // Exchanged stones are removed by slot key from the local soulStoneInven dictionary
            // once the server accepts the request.
            for( int i = 0; i < mlst_SelectSlotKey.Count; i++ ) 
            {
                if( EpicTales.s_Instance.soulStoneInven.ContainsKey( mlst_SelectSlotKey[ i ] ) ) 
                {
                    EpicTales.s_Instance.soulStoneInven.Remove( mlst_SelectSlotKey[ i ] );
                }
            }            
            
            // Cleared before HidePopup, which returns early while this flag is set.
            mb_SendExchangePoint = false;
            UIManager.s_Instance.m_FusionMenuManager.ExchangeEff();
            HidePopup();

        } else if( res.ReturnCode == 44 ) { 
            // Return code 44 gets its own notice text; any other failure goes to the shared error
            // handler.
            UIManager.s_Instance.ShowPopup( POPUPNAME_E.NoticePopup, false );
            UIManager.s_Instance.m_NoticePopup.Setting( Translation.GetStr(34) );

        } else {
            NetworkMgr.Instance.ProcessError( res );
            DBG.Log( res.ReturnCode );
        }

        mb_SendExchangePoint = false;
    }

    // 정보창 출력
    public void ShowSoulStoneInfoPopup( Transform tf, ProtoSoulStone pss ) 
    {
        // Parenting to the cell, setting a local offset and then reparenting places the info popup
        // 10 units above the cell's origin while keeping that world position under this popup.
        m_SoulStoneInfoPopup.transform.SetParent( tf );
        m_SoulStoneInfoPopup.transform.localPosition = new Vector3( 0f, 10f, 0f );
        m_SoulStoneInfoPopup.transform.SetParent( transform );
        m_SoulStoneInfoPopup.gameObject.SetActive( true );
        m_SoulStoneInfoPopup.Setting( pss );
    }

    public void HideSoulStoneInfoPopup() 
    {
        m_SoulStoneInfoPopup.gameObject.SetActive( false );
    }
}
