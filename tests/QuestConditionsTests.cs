/*
 * Builds a minimal scene holding only the quest component, its three texts, a hidden win panel and
 * a pause controller whose single paused behaviour is a BuyMenu, then drives the BuyMenu scores
 * frame by frame. The quest texts are expected to show the targets, and the win panel appears only
 * once the scores meet them.
 */
using EleckTek;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>QuestConditions is another version of the level's quest check, on the few objects it needs.</summary>
public class QuestConditionsTests : GameTest
{
	[Fact]
	public void QuestIsWonWhenBothTargetsAreReached()
	{
		Engine.AddScene("Quest", () =>
		{
			var quest = new GameObject("Quest").AddComponent<QuestConditions>();
			(quest.TankNumbers, quest.AirplaneNumbers, quest.AnotherNumbers) = (2, 1, 4);
			quest.TankQuestText = new GameObject("TankQuest").AddComponent<Text>();
			quest.AirplaneQuestText = new GameObject("AirplaneQuest").AddComponent<Text>();
			quest.AnotherQuestText = new GameObject("AnotherQuest").AddComponent<Text>();
			quest.GameWiner = new GameObject("GameWinPanel");
			quest.GameWiner.SetActive(false);
			// The BuyMenu is both the score source found later and the behaviour the pause
			// controller holds, so the final check expects the win to leave it disabled.
			quest.gameObject.AddComponent<PauseController>().PausedBehaviours = new Behaviour[] { quest.gameObject.AddComponent<BuyMenu>() };
		});
		Load("Quest");
		Run("frames 1");
		var quest = Find<QuestConditions>();
		Assert.Equal(("2", "1", "4"), (quest.TankQuestText.text, quest.AirplaneQuestText.text, quest.AnotherQuestText.text));
		var score = Find<BuyMenu>();
		(score.Score1, score.Score2) = (2, 0);
		// Score1 2 meets TankNumbers 2, but Score2 0 is below AirplaneNumbers 1, so no win yet;
		// raising Score2 to 1 wins even though AnotherNumbers 4 is never reached.
		Run("frames 1");
		Assert.False(quest.GameWiner.activeSelf);
		score.Score2 = 1;
		Run("frames 1");
		Assert.True(quest.GameWiner.activeSelf);
		Assert.False(score.enabled);
	}
}
