/*
 * Checks CheckDate, which swaps a default DateTime for the current UTC time or one ten years back,
 * and the reading of Java epoch milliseconds.
 */
using System;
using System.Collections.Generic;
using Common.Util;
using Xunit;

namespace Game.Tests
{
	public class CommonTests
	{
		[Fact]
		public void CheckDate_FixesAnUnsetDateAndKeepsAValidOne()
		{
			DateTime valid = new DateTime(2020, 5, 1);
			Assert.Equal(valid, valid.CheckDate());

			DateTime now = default(DateTime).CheckDate();
			Assert.True((DateTime.UtcNow - now).TotalMinutes < 1);

			DateTime past = default(DateTime).CheckDate(true);
			Assert.Equal(DateTime.UtcNow.Year - 10, past.Year);
		}

		[Fact]
		public void JavaMillisecondsAreReadAsKoreanWallClock()
		{
			Assert.Equal(new DateTime(1970, 1, 1, 9, 0, 0), DateUtil.javaMSToDateTime(0));
			// 86401000 ms is one day plus one second, so the result moves by exactly that from the
			// epoch read at its nine-hour offset.
			Assert.Equal(new DateTime(1970, 1, 2, 9, 0, 1), DateUtil.javaMSToDateTime(86401000));
		}
	}
}
