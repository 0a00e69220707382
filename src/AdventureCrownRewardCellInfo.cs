using UnityEngine;

/* 
--------------------------------------
Script Explain : 스크롤에 들어갈 UI에 들어가는 정보
Date : 2014.10.10
--------------------------------------
*/
public class AdventureCrownRewardCellInfo {
	public int vNum;
	public int cnt;
	
	public int crownNum;
	public int idx;
}
