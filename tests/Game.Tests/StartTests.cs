using System;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void DailyBonusIsGrantedOncePerCalendarDay()
	{
		using (Play p = new Play(network: false))
		{
			PlayerPrefs.SetInt("Lo_TodayBonusDate", int.Parse(DateTime.Now.AddDays(-1).ToString("yyyyMMdd")));
			PlayerPrefs.SetInt("Lo_coin", 10);
			p.Boot();
			Assert.Empty(Engine.errors);
			Assert.Equal(15, BlackBox.curCoin);
			Assert.True(BlackBox.TodayBonusIs);
			p.Boot();
			Assert.Equal(15, PlayerPrefs.GetInt("Lo_coin"));
			Assert.False(BlackBox.TodayBonusIs);
		}
	}
}
