/*
 * Opens the golden island league screen. One request fetches the current tab's top list, the
 * player's own record and rank, and the players ranked nearby. The five results are the top list,
 * the nearby players, their ranks in the same order, the player's own entry and the player's rank.
 * The coroutine stores scores, challenges left and rank on EpicTales, splits the nearby players
 * into higher and lower lists on MyLeagueLayout, then has the layout draw itself. Offline, the
 * layout is shown at once with whatever values EpicTales already holds.
 */
using UnityEngine;
using System.Collections;
using LeagueSystem;
using System.Collections.Generic;
using Locus.NetMessage;

public class GoldenIslandReadyPopup : UIPopup
{
    public GoldenIslandLeagueLayout MyLeagueLayout;

    public void HidePopup()
    {
        UIManager.s_Instance.HidePopup(POPUPNAME_E.GoldenIslandReadyPopup);
    }

    public override void Show()
    {
        base.Show();

        // The layout stays hidden until a successful reply, and it remains hidden if the request
        // fails.
        MyLeagueLayout.gameObject.SetActive(false);
        if (NetworkMgr.IsConnected())
        {
            // The layout's current tab selects the solo or the guild version of the request.
            if (MyLeagueLayout.ShowSoloRank)
            {
                StartCoroutine(CoGetRankAndNearList());
            }
            else
            {
                StartCoroutine(CoGetGuildRankAndNearList());
            }
        }
        else
        {
            MyLeagueLayout.gameObject.SetActive(true);
            MyLeagueLayout.SetGoldenIslandIndex(0);
        }
    }

    IEnumerator CoGetRankAndNearList()
    {
        Response<List<LeagueRankNow>, List<LeagueRankNow>, List<int>, LeagueRankNow, int> response = NetworkMgr.GameServer.SendOPREncrypted<List<LeagueRankNow>, List<LeagueRankNow>, List<int>, LeagueRankNow, int>("sendNearRankAndTopRankOPR",
                                                                            0);
        yield return response.WaitUntilDoneWithLoadingBar();
        if (response.IsSucceeded)
        {
            List<GoldenIslandRankInfo> infoList = new List<GoldenIslandRankInfo>();
            for (int i = 0; i < response.Result1.Count; i++)
            {
                LeagueRankNow iter = response.Result1[i];
                GoldenIslandRankInfo info = new GoldenIslandRankInfo(i+1);
                info.type = 0;
                info.name =  iter.PlayerName;
                info.level = iter.LordLevel;
                info.score = iter.TopScore;
                info.iconNum = iter.LordIcon;
                infoList.Add(info);
            }
            EpicTales.s_Instance.m_goldenIslandTodayPoint = response.Result4.TodayScore;
            EpicTales.s_Instance.m_goldenIslandTotalPoint = response.Result4.TopScore;
            // Challenges left are 3 minus the play count from the server, so a PlayCount of 1
            // leaves 2.
            EpicTales.s_Instance.m_GoldenIslandChallengeCount = 3 - response.Result4.PlayCount;
            EpicTales.s_Instance.m_goldenIslandLeagueRank = response.Result5;

            MyLeagueLayout.higherUser.Clear();
            MyLeagueLayout.lowerUser.Clear();

            for (int i = 0; i < response.Result2.Count; i++)
            {
                LeagueRankNow iter = response.Result2[i];
                // Result3 is read in step with Result2, so it must hold at least as many ranks.
                int iterRank = response.Result3[i];
                GoldenIslandRankInfo info = new GoldenIslandRankInfo(iterRank);
                info.type = 0;
                info.name = iter.PlayerName;
                info.level = iter.LordLevel;
                info.score = iter.TopScore;

                // A smaller rank number is above the player. An entry with the player's own rank
                // goes into neither list.
                if (iterRank < EpicTales.s_Instance.m_goldenIslandLeagueRank)
                {
                    MyLeagueLayout.higherUser.Add(info);
                }
                else if (iterRank > EpicTales.s_Instance.m_goldenIslandLeagueRank)
                {
                    MyLeagueLayout.lowerUser.Add(info);
                }
            }
            // The list is assigned, not copied, so the layout's CoGetRank100Info later clears and
            // refills this same list.
            MyLeagueLayout.thisWeekRank = infoList;
            // ShowSoloRank was already true to reach this coroutine, so the toggle only sets
            // visuals and starts no second fetch. The calls after it then draw the new data.
            MyLeagueLayout.ToggleSoloRank();
            MyLeagueLayout.SetGoldenIslandIndex(0);
            MyLeagueLayout.gameObject.SetActive(true);
            MyLeagueLayout.RefreshScroller();
        }
        else
        {
            EpicTales.s_Instance.GoldenIslandErrorCheck(response.ReturnCode);
        }
    }

    IEnumerator CoGetGuildRankAndNearList()
    {
        Response<List<LeagueGuildRankNow>, List<LeagueRankNow>, List<int>, LeagueRankNow, int> response = NetworkMgr.GameServer.SendOPREncrypted<List<LeagueGuildRankNow>, List<LeagueRankNow>, List<int>, LeagueRankNow, int>("sendNearRankAndTopGuildRankOPR",
                                                                            0);
        yield return response.WaitUntilDoneWithLoadingBar();
        if (response.IsSucceeded)
        {
            List<GoldenIslandRankInfo> infoList = new List<GoldenIslandRankInfo>();
            for (int i = 0; i < response.Result1.Count; i++)
            {
                LeagueGuildRankNow iter = response.Result1[i];
                GoldenIslandRankInfo info = new GoldenIslandRankInfo(i + 1);
                // Set to 0 here, but RefreshScroller changes every type to 1 while the guild tab
                // is active.
                info.type = 0;
                info.name = iter.GName;
                info.score = iter.GTopScore;
                info.iconNum = iter.GMark;
                infoList.Add(info);
            }
            EpicTales.s_Instance.m_goldenIslandTodayPoint = response.Result4.TodayScore;
            EpicTales.s_Instance.m_goldenIslandTotalPoint = response.Result4.TopScore;
            EpicTales.s_Instance.m_GoldenIslandChallengeCount = 3 - response.Result4.PlayCount;
            EpicTales.s_Instance.m_goldenIslandLeagueRank = response.Result5;

            MyLeagueLayout.higherUser.Clear();
            MyLeagueLayout.lowerUser.Clear();

            for (int i = 0; i < response.Result2.Count; i++)
            {
                LeagueRankNow iter = response.Result2[i];
                int iterRank = response.Result3[i];
                GoldenIslandRankInfo info = new GoldenIslandRankInfo(iterRank);
                info.type = 0;
                info.name = iter.PlayerName;
                info.level = iter.LordLevel;
                info.score = iter.TopScore;

                if (iterRank < EpicTales.s_Instance.m_goldenIslandLeagueRank)
                {
                    MyLeagueLayout.higherUser.Add(info);
                }
                else if (iterRank > EpicTales.s_Instance.m_goldenIslandLeagueRank)
                {
                    MyLeagueLayout.lowerUser.Add(info);
                }
            }
            MyLeagueLayout.thisWeekRank = infoList;
            // ShowSoloRank was already false to reach this coroutine, so this toggle also only
            // sets visuals and fetches nothing.
            MyLeagueLayout.ToggleGuildRank();
            MyLeagueLayout.SetGoldenIslandIndex(0);
            MyLeagueLayout.gameObject.SetActive(true);
            MyLeagueLayout.RefreshScroller();
        }
        else
        {
            EpicTales.s_Instance.GoldenIslandErrorCheck(response.ReturnCode);
        }
    }
}
