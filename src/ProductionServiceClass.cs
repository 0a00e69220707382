using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class CoinExchangeData
{
    // Default
    public int Vnum;
    public int Cnt;
    public int Coin;
    public bool Reward;
}

[System.Serializable]
public class CoinExchangeElement
{
    public int ExchangeCoin;
    public int ChargeCount;
    public List<CoinExchangeData> exchangeDataList = new List<CoinExchangeData>();
}

[System.Serializable]
public class ProductionTown
{
    // Default
    public int HeroID; // 생산 영웅
    public bool Reward; // 보상 받기 여부 
    public float RemainTime; // 생산 시간 
}

[System.Serializable]
public class ProductionMine
{
    public int mi_OpenCount; // 채굴 슬롯 오픈 숫자
    public List<int> mlst_SlotOpen = new List<int>(); // 광산 채굴 슬롯 오픈 여부
    public List<int> mlst_ItemVnum = new List<int>(); // 채굴 슬롯 아이템 리스트
    public List<int> mlst_ItemCount = new List<int>(); // 채굴 슬롯 갯수 리스트
    public int mi_UseMineCount; // 사용한 광산 채굴 횟수
    public float mf_InitTime; // 다음 시간 
    public float mf_DelayTime; // 생산 시간
}

[System.Serializable]
public class ProductionMagicSociety
{
    // Default
    public int mi_Vnum; // 생산할 아이템
    public float mf_ProductionTime; // 생산 시간
    public float mf_StartProductionTime; // 생산을 시작한 시간
    public int mi_UseMakeCount; // 생산에 사용한 횟수
    public long ml_UseMakeItemSlot; // 생산할 수 있는 아이템 슬롯 /  사용한 슬롯 표시E_MAGICSOCIETY
    // 기능
    public bool IsUseMakeItem(int flag)
    {
        if (!NetworkMgr.IsConnected())
            return false;

        // 1L keeps the shift in 64 bits; a plain 1 would wrap flags of 32 and above.
        if((ml_UseMakeItemSlot & (1L << flag)) == (1L << flag))
        {
            return false;
        }

        return true;
    }
}

[System.Serializable]
public class ProductionPort
{
    // Default
    public int mi_Point; // 항구 씬 에서 사용한 풍랑물결
    public int mi_OpenCount; // 항구씬에서 출항 횟수 
    public List<int> mlst_ItemVnum = new List<int>(); // 마지막 출항한 아이템 리스트 
    public List<int> mlst_ItemCount = new List<int>(); // 마지막 출항의 아이템 갯수 리스트
    public List<bool> mlst_SoldOut = new List<bool>(); // 항구에서 판매한 아이템 판매 여부
}

[System.Serializable]
public class ProductionTraining
{
    public int Slot; // 연습장 슬롯 번호
    public int Grade; // 힐러 승급 단계
    public int HeroID ;// 힐러 남녀
    public int Point;//훈련에 사용한 훈련점수
    public int UsePoint;//훈련 받고자 소비하는 훈련점수
    public int Status; //훈련소 슬롯 상태(오픈,닫힘,진행중) 
    public bool LockOpen;
    public float RemainTime;//훈련 남은 시간	
    public System.DateTime ProductTime;
}

[System.Serializable]
public class ProductionFusion
{
    public List<int> mlst_AttributePoint = new List<int>();
}

[System.Serializable]
public class SaveMenuInfo
{
    public bool mb_setSaveData; // 연합군 애니메이션 효과 구현 true = 연합군 false = 영웅 강화 
    public int mi_HeroVnum; // 강화 영웅 미리보기
    public int mi_SelectEquipSlot; // 장착 창에서 선택한 slot 값
    public int mi_BaseMaterialNum; // 강화 보조재료 이동위치값
    public MENUNAME_E m_BeforeMenu; // 저장시점 메뉴가 아닌 강화화면 에서 영웅 정보를 보고 FUSIONWINDOW 복귀를 위해서 필요
    public List<int> mlst_SelectMaterialIndex = new List<int>(); //강화창에 넘어갈시 저장되있는 영웅 인덱스
    public int mi_LastMaterialItemVnum;
    public bool mb_ShowEquipMenu; //장비분해창에서 나갈시 분해창으로 돌아가기 위해
    

    /// <summary>
    /// Resets every field to its default. The list is cleared rather than replaced, so anything
    /// already holding the list sees it empty.
    /// </summary>
    public void Init()
    {
        mb_setSaveData = false;
        mi_HeroVnum = 0;
        mi_SelectEquipSlot = 0;
        mi_BaseMaterialNum = 0;
        m_BeforeMenu = MENUNAME_E.NONE;
        mlst_SelectMaterialIndex.Clear();
        mi_LastMaterialItemVnum = 0;
        mb_ShowEquipMenu = false;
    }

}


[System.Serializable]
public class PackageShopElement
{
    public byte SeedPackBuyCount; // 씨앗주머니 구입횟수
    public int SeedPackDay; // 새싹보급팩 구입일
    public bool StartPackBuy; // 스타터 팩 구입여부
    public bool Growth1thPackBuy; // 성장지원팩1 구입 여부
    public bool Growth2thPackBuy; // 성장지원팩2 구입 여부
    public byte LevelPackBuyStep; // 레벨보상패키지 단계
    public byte GrowthPackBuyCount; // 성장지원 광고 일일 회수
    public List<int> PackCountIdxList = new List<int>();
    public List<int> PackBuyCountList = new List<int>();
}
