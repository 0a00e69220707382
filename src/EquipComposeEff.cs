/*
 * Plays short compose effects on equipment slots or on inventory compose slots. Each slot holds
 * parallel arrays indexed by MtCount: one GameObject to toggle and three particle systems whose
 * lifetimes are set before the object is switched on. A coroutine keeps the object active for
 * mf_LiftTime seconds and then turns it off.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EquipComposeEffData
{
    public GameObject [] mg_Eff;
    public ParticleSystem [] m_Pt1;
    public ParticleSystem [] m_Pt2;
    public ParticleSystem [] m_Pt3;
}

public class EquipComposeEff : MonoBehaviour
{
    public EquipComposeEffData []mg_EquipSlot;
    public EquipComposeEffData []mg_InvenComposeSlot;

    float mf_LiftTime = 0.75f;

    public void ShowEquipSlotEff( int SlotIndex , int MtCount )
    {
        // Slot indexes 4 and above all play on slot 3's effects, so mg_EquipSlot needs at least
        // four entries; ShowInvenSlotEff has no such clamp.
        if ( SlotIndex >= 4 )
            SlotIndex = 3;
        
        // Only the first effect (MtCount 0) also sets the first particle system, to 0.25 s.
        if( MtCount == 0 )
        {
            mg_EquipSlot[SlotIndex].m_Pt1[MtCount].startLifetime = 0.25f;
            mg_EquipSlot[SlotIndex].m_Pt2[MtCount].startLifetime = mf_LiftTime;
            mg_EquipSlot[SlotIndex].m_Pt3[MtCount].startLifetime = mf_LiftTime;
        }
        else
        {
            mg_EquipSlot[SlotIndex].m_Pt2[MtCount].startLifetime = mf_LiftTime;
            mg_EquipSlot[SlotIndex].m_Pt3[MtCount].startLifetime = mf_LiftTime;
        }
        
        StartCoroutine( StartEquipEff( SlotIndex, MtCount ) );
    }

    IEnumerator StartEquipEff( int SlotIndex, int MtCount )
    {
        mg_EquipSlot[SlotIndex].mg_Eff[MtCount].SetActive( true );
        // Calls that overlap on the same effect each run their own coroutine, so the earlier one
        // switches it off first: calls at 0 s and 0.5 s hide it at 0.75 s.
        yield return new WaitForSeconds( mf_LiftTime );
        mg_EquipSlot[SlotIndex].mg_Eff[MtCount].SetActive( false );
    }

    public void ShowInvenSlotEff( int SlotIndex, int MtCount )
    {
        if( MtCount == 0 )
        {
            mg_InvenComposeSlot[SlotIndex].m_Pt1[MtCount].startLifetime = 0.25f;
            mg_InvenComposeSlot[SlotIndex].m_Pt2[MtCount].startLifetime = mf_LiftTime;
            mg_InvenComposeSlot[SlotIndex].m_Pt3[MtCount].startLifetime = mf_LiftTime;
        }
        else
        {
            mg_InvenComposeSlot[SlotIndex].m_Pt2[MtCount].startLifetime = mf_LiftTime;
            mg_InvenComposeSlot[SlotIndex].m_Pt3[MtCount].startLifetime = mf_LiftTime;
        }
        StartCoroutine( StartInvenEff( SlotIndex, MtCount ) );
    }

    IEnumerator StartInvenEff( int SlotIndex, int MtCount )
    {
        mg_InvenComposeSlot[SlotIndex].mg_Eff[MtCount].SetActive( true );
        yield return new WaitForSeconds( mf_LiftTime );
        mg_InvenComposeSlot[SlotIndex].mg_Eff[MtCount].SetActive( false );
    }
}
