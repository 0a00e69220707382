/// <summary>
/// <br>임의로 시간 순서 로</br>
/// <br>1) eSTAND : 개체 의 최초의 MachineState.</br>
/// <br>2) eSEARCH : 적을 찾습니다 ( 범위로 인식합니다 <b> ) 이 State 로 이동.</b></br>
/// <br>3) eHIT : hp 가 0 아래 이면 MachineState 는 이 값으로 강제 이동 시킵니다.</br>
/// <br>4) eATTACK : 사격 패킷 받았을 때 이 상태로 이동하며 일반 공격 타입 사격 API 를 출력합니다.</br>
/// <br>5) eSKILL : 사격 패킷 받았을 때 이 상태로 이동하며 스킬 타입 사격 API 를 출력합니다.</br>
/// <br>6) eCHASE : 적이 사격 중심 거리보다 큰 경우 적이 있는 방향으로 이동 이면 이 상태로 이동합니다.</br>
/// <br>7) eDISABLE : 속도 값 변경 혹은 강제로 이동 불가 상태 설정이면 이 상태로 변경됩니다.</br>
/// </summary>
public enum eStateType
{
    /// <summary>
    /// 1번
    /// </summary>
    eSTAND = 1,

    /// <summary>
    /// 2번
    /// </summary>
    eSEARCH,

    /// <summary>
    /// 3번
    /// </summary>
    eHIT,

    /// <summary>
    /// 4번
    /// </summary>
    eATTACK,

    /// <summary>
    /// 5번
    /// </summary>
    eSKILL,

    /// <summary>
    /// 6번
    /// </summary>
    eCHASE,

    /// <summary>
    /// 7번
    /// </summary>
    eDISABLE
}
