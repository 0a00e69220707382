using System.Collections.Generic;
using Xunit;

namespace Game.Tests
{
	public class DataTests
	{
		// Callers pass (int)Translation.s_Instance.m_LocalizationType, so eLangType must carry the
		// eLocalizationType numbers: only a Korean player's name is held to Hangul and ASCII.
		[Fact]
		public void NameCheckerRestrictsTheAlphabetOnlyForKorean()
		{
			Assert.False(NameChecker.HasSpecialChar("용사abc1", (int)eLocalizationType.KOREAN_0));
			Assert.True(NameChecker.HasSpecialChar("勇者abc", (int)eLocalizationType.KOREAN_0));
			Assert.False(NameChecker.HasSpecialChar("勇者abc", (int)eLocalizationType.ENGLISH_1));
			Assert.True(NameChecker.HasSpecialChar("a b", (int)eLocalizationType.NONE));
		}

		[Fact]
		public void ItemElementsSortByGradeHighestFirstThenById()
		{
			List<ItemElement> items = new List<ItemElement>();
			int[,] rows = { { 30, 1 }, { 10, 3 }, { 20, 3 }, { 40, 2 } };
			for (int i = 0; i < rows.GetLength(0); i++)
			{
				ItemElement e = new ItemElement();
				e.ItemId = rows[i, 0];
				e.ItemGrade = rows[i, 1];
				items.Add(e);
			}

			items.Sort(new SortGradeItemElement());

			Assert.Equal(new[] { 10, 20, 40, 30 }, items.ConvertAll(e => e.ItemId).ToArray());
		}
	}
}
