using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The hero menu of a new lord (the server stand-in's starting grant: heroes 1-3, equipment 20001 on hero 1),
	// reached from the start; the test taps what the game shows.
	public class HeroMenuTests
	{
		[Fact]
		public void AnEquipmentSoldFromTheHeroMenuLeavesTheHero()
		{
			GameServer.Server server = new GameServer.Server(0, 0);
			server.Start();
			GameServer.WebServer web = new GameServer.WebServer(server.GamePort, server.ChatPort);
			web.Start();
			try
			{
				// a new lord, then the next start to the main scene
				TestGame.Start();
				ServerSelectManager serverSelect = TestGame.SignInToServerList();
				Run.Taps.Do("ServerSelectManager.ClickGameStart");
				Assert.True(TestGame.RunUntil(() => serverSelect.mg_CreateUserPopup.activeSelf));
				Run.Taps.Do("ServerSelectManager.CreateUser tester");
				Assert.True(TestGame.RunUntil(() => EpicTales.s_Instance.m_playerName == "tester"));
				TestGame.Start();
				TestGame.SignInToServerList();
				Run.Taps.Do("ServerSelectManager.ClickGameStart");
				// the first tutorial line is tapped away, which shows the main menu
				Assert.True(TestGame.RunUntil(() =>
				{
					if (EpicTales.s_Instance != null && EpicTales.s_Instance.tutorialMgr.gameObject.activeInHierarchy)
						Run.Taps.Do("TutorialPanelMgr.Click");
					return GoodsCanvas.s_Instance != null && GoodsCanvas.s_Instance.gameObject.activeInHierarchy;
				}));

				// hero 1 in the hero menu, its first equipment shown and sold
				Run.Taps.Do("GoodsCanvas.ClickHeroHolyPlace");
				EngineHost.RunFrame(0.1f);
				BaseObj hero = EpicTales.s_Instance.baseObjDic[1];
				UIManager.s_Instance.m_HeroSelectCanvas.SelectHero(true, hero.heroElement);
				Run.Taps.Do("HeroPlaceMenuManager.ClickEquipMenu");
				Run.Taps.Do("HeroPlaceMenuManager.SetEquipInfo 0");
				Assert.Equal(20001, hero.equipSlot[0].Vnum);
				int power = hero.GetBattlePower();
				Run.Taps.Do("HeroPlaceEquip.ClickSell");

				Assert.True(TestGame.RunUntil(() => hero.equipSlot[0].Vnum == 0));
				Assert.Equal(20002, hero.equipSlot[1].Vnum);
				Assert.True(hero.GetBattlePower() < power);
				Assert.True(UIManager.s_Instance.m_HeroPlaceMenu.getHeroPlaceEquip().mg_NoEquip.activeSelf);
			}
			finally
			{
				web.Stop();
				server.Stop();
			}
		}
	}
}
