/*
 * Orders achievements with claimable ones first. Among ties, daily ones already rewarded go last,
 * and then lower Index comes first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SortAchievement : IComparer<AchievementElement> {
    public int Compare(AchievementElement x, AchievementElement y)
    {
        int _xCnt = 0, _yCnt = 0;

        // 보상받을 수 있는 조건을 만족하고 있을 경우 우선순위 올림.
        if ((x.iValue / x.GiveValue) > x.iRewardStep) {
            ++_xCnt;
        }
        if ((y.iValue / y.GiveValue) > y.iRewardStep) {
            ++_yCnt;
        }

        // 일일 미션은 하루에 한번만 받을 수 있게 처리.
        if (_xCnt == _yCnt) {
            if (x.MissionType == AchievementType_E.Daily && x.iRewardStep > 0) {
                ++_yCnt;
            }
            if (y.MissionType == AchievementType_E.Daily && y.iRewardStep > 0) {
                ++_xCnt;
            }
        }

        if (_xCnt == _yCnt) {
            if (x.Index < y.Index) {
                ++_xCnt;
            }
            else if (x.Index > y.Index) {
                ++_yCnt;
            }
        }

        // A higher score sorts first, so when x has more points the method returns -1.
        if (_xCnt > _yCnt) {
            return -1;
        }
        else if(_xCnt < _yCnt)
        {
            return 1;
        }
        return 0;
    }
}
