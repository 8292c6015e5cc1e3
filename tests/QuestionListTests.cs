/*
 * Exercises the quiz question picker. It checks that recent picks are not repeated, and that each
 * pick is a three-part '|'-separated string whose first part names a planet or a probe. It checks
 * that the PlayerPrefs stats count every pick and each new question, and that the tracking demo
 * draws only from a short list and records nothing. Each test builds a fresh Play, which empties
 * the picker's recently-asked queue.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class QuestionListTests
{
	public QuestionListTests() { new Play(); }

	[Fact]
	public void NoQuestionComesBackWithinFourteenPicks()
	{
		// A set seed makes the 80 picks repeatable; each pick is checked against only the last 14
		// asked, so 15 picks back it may return.
		Random.InitState(7);
		List<string> asked = new List<string>();
		for (int i = 0; i < 80; i++)
		{
			string q = QuestionList.GetQuestion(0);
			Assert.DoesNotContain(q, asked.Skip(System.Math.Max(0, asked.Count - 14)));
			asked.Add(q);
		}
	}

	[Fact]
	public void QuestionsAreTaggedAndLocalized()
	{
		string[] q = QuestionList.GetQuestion(0).Split('|');
		Assert.Equal(3, q.Length);
		Assert.True(QuestionList.PlanetNames.Contains(q[0]) || QuestionList.ProbeNames.Contains(q[0]));
		// The shown text is the looked-up words, not the key it was looked up by.
		Assert.DoesNotContain("question_", q[2]);
	}

	[Fact]
	public void StatsCountEveryQuestionAndEachNewOne()
	{
		Random.InitState(3);
		// Of the 80 picks, TotalQA counts every one and UniqueQA only those not asked before.
		for (int i = 0; i < 80; i++) QuestionList.GetQuestion(0);
		string[] all = PlayerPrefs.GetString("AllQuestionsAsked").Split('|');
		Assert.Equal(80, PlayerPrefs.GetInt("TotalQA"));
		Assert.Equal(all.Length, PlayerPrefs.GetInt("UniqueQA"));
		Assert.Equal(all.Length, all.Distinct().Count());
		Assert.All(all, s => Assert.InRange(int.Parse(s), 0, QuestionList.PQLength - 1));
		// 80 picks among 60 questions repeat some, and a repeat does not count as new.
		Assert.True(all.Length < 80);
	}

	[Fact]
	public void DemoTrackingAsksDemoQuestionsAndCountsNothing()
	{
		MainController.isTrackingDemo = true;
		try
		{
			for (int i = 0; i < 5; i++)
				Assert.Contains(QuestionList.GetQuestion(0).Split('|')[0], new[] { "SUN", "MARINER", "EARTH", "SATURN", "PIONEER" });
		}
		finally
		{
			MainController.isTrackingDemo = false;
		}
		// The counters are read after the flag is cleared; all three being empty shows that
		// nothing was written while the demo ran.
		Assert.Equal(0, PlayerPrefs.GetInt("TotalQA"));
		Assert.Equal(0, PlayerPrefs.GetInt("UniqueQA"));
		Assert.Equal(string.Empty, PlayerPrefs.GetString("AllQuestionsAsked"));
	}
}
