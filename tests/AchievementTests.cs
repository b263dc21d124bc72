using UnityEngine;
using Xunit;

public class AchievementTests : GameTest
{
	[Fact]
	public void A1_CargoDropUnlocksSpecialDeliveryOnceAndTheSaveKeepsIt()
	{
		World.Game();
		Host.Frame();
		SaveGameHandler.instance.SetScore("BonusDropsCollected", 1);

		AchievementTriggerManager.Instance.CollectedBonusCrate();

		Achievement delivery = AchievementManager.Instance.GeneralAchievements["Special Delivery"];
		Assert.True(delivery.Unlocked);
		Assert.Equal(10, SaveGameHandler.instance.data.money);
		Assert.Contains(AnalyticsHost.Events, e => e.label == "Special Delivery");
		Assert.True(GooglePlayGames.PlayGamesHost.Achievements.ContainsKey("YOUR_GPG_ACHIEVEMENT_ID_11"));
		Host.Frames(200);
		Assert.Empty(Host.Exceptions);
	}
}
