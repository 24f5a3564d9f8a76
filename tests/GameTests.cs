/*
 * Drives the game through Program's Build, Run and Print as a player would, checking the printed
 * screen, the pile contents and the captured console output. The constructor builds a fresh table,
 * dealt at random, and Arrange swaps that deal for a fixed layout where a test needs known cards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MelriRia;
using UnityEngine;
using Xunit;
using static Program;

// The stand-ins keep static state: each test builds its own table; they run one at a time.
public class GameTests
{
	static readonly StringWriter s_Output = new StringWriter();

	public GameTests()
	{
		// Build runs before capture and the buffer is cleared after, so a test sees only the
		// output of its own commands.
		Build();
		Console.SetOut(s_Output);
		s_Output.GetStringBuilder().Clear();
	}

	static string[] Shown => Print().Split('\n');

	// Empties the piles, then lays the named cards on them face up ("#" before a name: face down).
	static Dictionary<string, SolitaireCard> Arrange(params string[] piles)
	{
		// Keys come from a face-up copy of each card, so face-down cards are also keyed by real
		// names such as 5C.
		var cards = Piles.Values.SelectMany(p => p.m_Cards).Concat(Displayer.m_StockGUI.m_StockCards).Select(c => c.Card)
			.ToDictionary(c => Name(new SolitaireCard(c.CardValue, c.CardSuit) { IsCardShown = true }));
		foreach (var pile in Piles.Values) pile.Reset();
		cards.Values.Where(c => c.IsCardShown).ToList().ForEach(Displayer.FlipCard);
		// Cards that are not named end in no pile's list, so an arranged table shows stock 0.
		foreach (var words in piles.Select(p => p.Split(' ')))
			foreach (var name in words.Skip(1))
			{
				var card = cards[name.TrimStart('#')];
				Displayer.FlipCardAndSetActive(card, true);
				Displayer.PlaceCardOnTopPile(card, Piles[words[0]], false);
				if (name[0] == '#') Displayer.FlipCardAndSetActive(card, false);
			}
		return cards;
	}

	[Fact]
	public void DealsOneToSevenCardsToTheTableauWithTheTopsFaceUp()
	{
		Assert.StartsWith("score 0  stock 24  waste -\n", Print());
		for (var i = 1; i <= 7; i++)
			Assert.Equal(Enumerable.Range(1, i).Select(n => n == i), Piles["t" + i].m_Cards.Select(c => c.Card.IsCardShown));
	}

	[Fact]
	public void DeckDrawsTheStockThenTurnsTheWasteBack()
	{
		var first = Displayer.m_StockGUI.GetStockTopCard();
		// 24 draws empty the stock, and the 25th press turns the waste back, so the first card
		// drawn is on top again.
		for (var i = 0; i < 25; i++) Run("deck");
		Assert.StartsWith("score 25  stock 24  waste -", Print());
		Assert.Same(first, Displayer.m_StockGUI.GetStockTopCard());
	}

	[Fact]
	public void TapMovesTheCardWithTheCardsOnItAndTurnsTheCardBeneath()
	{
		Arrange("t1 #5C 9S 8H", "t2 10D");
		// Clicks 9S, which takes 8H with it onto the red 10 and bares 5C.
		Run("tap", "t1", "2");
		Assert.Contains("score 1  stock 0  waste -\nf1 -  f2 -  f3 -  f4 -\nt1 5C\nt2 10D 9S 8H\n", Print());
	}

	[Fact]
	public void CardWithNoMoveShakesWithTheWrongMoveSound()
	{
		Arrange("t1 5C");
		Run("tap", "t1");
		Run("wait", "0.1");
		Assert.Equal("sound: m_wrongMoveSound\n", s_Output.ToString());
		Assert.NotEqual(0, Piles["t1"].m_Cards[0].transform.eulerAngles.z);
		Assert.StartsWith("score 0", Print());
	}

	[Fact]
	public void UndoShakesWithNothingKeptThenTakesBackATurnBackADrawAndAMove()
	{
		Run("undo");
		Run("wait", "0.1");
		Assert.NotEqual(0, Displayer.m_UndoButton.transform.eulerAngles.z);
		// After 24 draws and a turn-back, undoing the turn-back leaves 24 cards on the waste at
		// score 24; one more undo returns a card to the stock.
		for (var i = 0; i < 26; i++) Run(i < 25 ? "deck" : "undo");
		Assert.StartsWith("score 24  stock 0", Print());
		Run("undo");
		Assert.StartsWith("score 23  stock 1", Print());
		Arrange("t1 #5C 9S", "t2 10D");
		Run("tap", "t1");
		Run("undo");
		Assert.Contains("score 23  stock 0  waste -\nf1 -  f2 -  f3 -  f4 -\nt1 ## 9S\nt2 10D\n", Print());
	}

	[Fact]
	public void HintMarksACardWithAMoveUntilItFades()
	{
		// 5C has no move and AH has one; 1.1 s is 22 frames.
		Arrange("t1 5C", "t2 AH");
		Run("hint");
		Assert.Contains("hint over AH", Shown);
		Run("wait", "1.1");
		Assert.DoesNotContain("hint", Print());
	}

	[Fact]
	public void FindNextMoveFollowsTheRules()
	{
		var cards = Arrange("f1 AH 2H", "w 9D 8S", "t1 AS", "t2 3H", "t3 KD", "t4 QC", "t5 JD 10C", "t6 9C");
		// KD goes to t7, the only empty tableau; 9D lies under 8S and AH under 2H, so neither can
		// move, and no face-up red 9 takes 8S.
		Assert.Equal(new[] { Piles["f2"], Piles["f1"], Piles["t7"], Piles["t4"], null, null, null },
			new[] { "AS", "3H", "KD", "JD", "9D", "AH", "8S" }.Select(name => Displayer.GetComponent<Solitaire>().FindNextMove(cards[name])));
	}

	static void Win()
	{
		// Ten draws make the winning tap move 11, the score the popup shows; the Replace keeps KS
		// off f4 so that it can lie on t1.
		for (var i = 0; i < 10; i++) Run("deck");
		Arrange("CDHS".Select((suit, i) => ("f" + (i + 1) + string.Concat("A 2 3 4 5 6 7 8 9 10 J Q K".Split(' ').Select(rank => " " + rank + suit))).Replace(" KS", "")).Append("t1 KS").ToArray());
		Run("tap", "t1");
		Run("wait", "1");
	}

	[Fact]
	public void WinningShowsThePopupThatCountsUpThenApplaudsUntilNewGame()
	{
		Win();
		Assert.Contains("footer hidden  table at (0, 800, 0)", Shown);
		Assert.Contains(Shown, line => line.StartsWith("win popup score") && line.EndsWith("fireworks off"));
		Run("wait", "2");
		Assert.EndsWith("sound: applause\n", s_Output.ToString());
		Assert.Contains("win popup score 11  fireworks on\nlooping applause", Print());
		Run("ok");
		Assert.StartsWith("score 0  stock 24", Print());
		Assert.DoesNotContain(Shown, line => line.StartsWith("win") || line.StartsWith("looping") || line.StartsWith("footer"));
	}

	[Fact]
	public void PopupClosedBeforeItsCountEndsLeavesNoApplause()
	{
		Win();
		Run("ok");
		Run("wait", "3");
		Assert.DoesNotContain("looping", Print());
	}

	[Fact]
	public void StageSettingsListTheStageResources()
	{
		var settings = new GameObject("").AddComponent<SolitaireStageSettings>();
		// Clearing the returned list and still reading seven names expects a new list on each
		// read.
		settings.requiredPrefabs.Clear();
		Assert.Equal(new[] { "Sprite", "SlotsComponents", "SpriteAnimator", "Solitaire", "Tutorial", "AdsPrefab", "FootersPrefab" }, settings.requiredPrefabs);
	}

	[Fact]
	public void PressingACloudDisablesAllAndShowsTheWinOnIt()
	{
		// Expects the first press to switch every cloud off, so the second press and its 7 change
		// nothing.
		Run("cloud", "2", "500");
		Run("cloud", "1", "7");
		Assert.Contains("clouds 1 off  2 off 500  3 off", Shown);
	}

	[Fact]
	public void SoundManagerBlocksAKeyWithinItsInterval()
	{
		// Time.time keeps rising across tests, so only the 0.2 steps matter: the second call, 0.2
		// after the first, is blocked.
		for (var i = 0; i < 3; i++, Time.time += 0.2f)
			SoundManager.sharedManager().playEffectAndBlockForInterval(new AudioClip { name = "tap" }, "key", 0.3f);
		Assert.Equal("sound: tap\nsound: tap\n", s_Output.ToString());
	}
}
