/// <summary>
/// calcDmg is an out parameter, so every path must assign it before returning.
/// </summary>
public interface iProtectByShield {
	/// <summary>
	/// 이버프의 인덱스
	/// </summary>
	int BuffIndex{get;}
	
	/// <summary>
	/// 버프를 거쳐 계산된 결과
	/// </summary>
	/// <returns>버프를 거쳐 계산된 대미지를 반환한다</returns>
    float CalcProtectShield(float dmg, float addDmg, out float calcDmg);
}
