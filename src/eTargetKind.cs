/// <summary>
/// 적용되는 부대(적,아군)에서 대상을 정할때(근접, 원거리 적군, 아군 부대 한명 등) 사용함.
/// </summary>
public enum eTargetKind
{
    /// <summary>
    /// Values are explicit from 0 to 6, so reordering the members keeps their numbers.
    /// </summary>
    NONE = 0, // 사용하지 않음
    
    POSITION = 1, // 위치기반으로 판단하며 위치정보 사용함(TargetPosX,Y 사용하지만 부대가 전체가 적용되서 단일적인 Pos 사용 X 예. 근거리 부대 전체 or 원거리 부대 전체)
    
    TARGET = 2, // 기준 대상이 있어야함 예)근접 아군 공격 시 적 부대 한명을 지정해야함(지정이 안되면 처리 X 무의미)
    
    RECT = 3, // 근접의 범위를 사각형으로 표현(폭 X )
    
    ANGLE = 4, // 근접의 범위를 부채꼴로 표현 (각도 필요 =,, 색이 물을 적신듯한 범위로 표현)
    
    WIDTH = 5, // 근접의 범위를 원형으로 표현(폭 O)
    POINT_AUTO = 6, // 조준 없이 시전자 주변 SplashRange 안의 대상
}
