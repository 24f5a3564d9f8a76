// The start: it plays the engine's part, then reads commands, one a line, printing the screen after each.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using MelriRia;
using Object = UnityEngine.Object;

public static class Program
{
	public static SolitaireDisplayer Displayer;
	public static CloudRow Clouds;
	/// <summary>
	/// Keys t1 to t7 hold the tableau, f1 to f4 the foundations and w the stock pile, whose m_Cards
	/// is the waste; tap commands use these keys.
	/// </summary>
	public static Dictionary<string, SolitaireCardPileGUI> Piles = new Dictionary<string, SolitaireCardPileGUI>();
	/// <summary>
	/// Taken from the third word of a cloud command before its click, and shown through
	/// onCloudSelect.
	/// </summary>
	static int s_Win;

	static GameObject Child(Component parent, float x = 0, float y = 0)
	{
		var child = new GameObject("");
		child.transform.SetParent(parent?.transform, false);
		child.transform.localPosition = new Vector3(x, y, 0);
		return child;
	}

	static T Add<T>(Component parent, float x = 0, float y = 0) where T : Component, new() => Child(parent, x, y).AddComponent<T>();

	/// <summary>
	/// Sets up by hand the objects and fields the game's components read, then sends Awake to
	/// everything under the scene root and only then Start, so Solitaire has hooked its buttons
	/// before Start deals.
	/// </summary>
	public static void Build()
	{
		var scene = Child(null).transform;
		var d = Displayer = Add<SolitaireDisplayer>(scene);
		d.gameObject.AddComponent<Solitaire>();
		var table = (d.m_Table = Child(d)).transform;
		var footer = (d.m_Footer = Child(d)).transform;
		d.m_NewGameButton = Add<tk2dUIItem>(footer);
		d.m_HintButton = Add<tk2dUIItem>(footer);
		d.m_UndoButton = Add<tk2dUIItem>(footer);
		d.m_ScoreGameObject = Add<TextComponent>(footer).gameObject;
		(d.m_hintAnimation = Add<tk2dSprite>(table)).gameObject.SetActive(false);
		d.m_SolitaireCardPileGUI = new SolitaireCardPileGUI[7];
		for (var i = 0; i < 7; i++)
			(Piles["t" + (i + 1)] = d.m_SolitaireCardPileGUI[i] = Add<SolitaireCardPileGUI>(table, 100 * i, -200)).m_CardOffset = new Vector3(0, -30, -1);
		var foundations = (d.m_FoundationPilesGameObject = Child(table)).transform;
		for (var i = 1; i <= 4; i++)
			(Piles["f" + i] = Add<FoundationGUI>(foundations, 200 + 100 * i)).m_CardOffset = new Vector3(0, 0, -1);
		(Piles["w"] = d.m_StockGUI = Add<StockGUI>(table)).m_CardOffset = new Vector3(100, 0, 0);
		// The stock stands at the table origin with its waste 100 to the right, and the deck
		// button sits on the stock's own object.
		d.m_DeckButton = d.m_StockGUI.gameObject.AddComponent<tk2dUIItem>();
		// Each public AudioClip field gets a clip named after the field, so a played sound prints
		// as, say, m_wrongMoveSound.
		foreach (var field in typeof(SolitaireDisplayer).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
			field.SetValue(d, new AudioClip { name = field.Name });
		// The card template lies outside the scene root, out of reach of the broadcasts below.
		d.m_SolitaireCard = Child(null);
		d.m_SolitaireCard.AddComponent<SolitaireCardGUI>();
		d.m_SolitaireCard.AddComponent<tk2dUIItem>();

		var popup = Child(null);
		var win = popup.AddComponent<SolitaireWinPopUp>();
		popup.AddComponent<Screen>();
		(win.m_ScoreGameObject = popup).AddComponent<TextComponent>();
		win.m_NewGameButton = popup.AddComponent<tk2dUIItem>();
		win.m_fireworkLeft = popup.AddComponent<ParticleSystem>();
		win.m_fireworkRight = popup.AddComponent<ParticleSystem>();
		win.applause = new AudioClip { name = "applause" };
		Resources.Register(SolitaireStage.RESOURCE_SOLITAIRE + "/" + SolitaireStage.RESOURCE_ADS_ANIMATOR, popup);

		Clouds = Add<CloudRow>(scene);
		for (var i = 0; i < 3; i++)
		{
			var cloud = Add<Cloud>(Clouds);
			cloud.gameObject.AddComponent<tk2dUIItem>();
			cloud.gameObject.AddComponent<TextComponent>();
			(cloud.selectedMarker = Child(cloud)).SetActive(false);
		}
		Clouds.onCloudSelect = row => row.Display(s_Win);
		scene.gameObject.BroadcastMessage("Awake");
		scene.gameObject.BroadcastMessage("Start");
	}

	public static void Main()
	{
		Build();
		for (var line = "wait 0"; line != null; line = Console.ReadLine())
		{
			Run(line.Split(' '));
			Console.WriteLine(Print());
		}
	}

	// Clicks an item, or lets time pass in frames of 0.05 s.
	public static void Run(params string[] words)
	{
		tk2dUIItem item;
		double frames;
		try
		{
			// Seconds become whole frames, e.g. 1.1 gives 22; a missing or non-numeric time lands
			// in the catch.
			frames = words[0] == "wait" ? Math.Round(float.Parse(words[1]) / 0.05) : 0;
			// An unknown word, pile or index, or an absent item, such as ok with no popup, is
			// reported and nothing runs.
			item = words[0] == "wait" ? null : Item(words) ?? throw new ArgumentException();
		}
		catch (Exception)
		{
			Console.WriteLine("nothing there: " + string.Join(" ", words));
			return;
		}
		for (; frames > 0; frames--)
		{
			Time.time += 0.05f;
			Go.update(0.05f);
		}
		item?.Click();
	}

	static tk2dUIItem Item(string[] words)
	{
		var cards = words[0] == "tap" ? Piles[words[1]].m_Cards : null;
		s_Win = words[0] == "cloud" ? int.Parse(words[2]) : s_Win;
		// A tap's third word counts from the bottom, 1 first; without it the top card is clicked,
		// and an empty pile throws.
		return words[0] switch
		{
			"new" => Displayer.m_NewGameButton,
			"deck" => Displayer.m_DeckButton,
			"undo" => Displayer.m_UndoButton,
			"hint" => Displayer.m_HintButton,
			"ok" => Object.FindObjectsOfType<SolitaireWinPopUp>().FirstOrDefault()?.m_NewGameButton,
			"cloud" => Clouds.getAllClouds()[int.Parse(words[1]) - 1].GetComponent<tk2dUIItem>(),
			_ => cards?[words.Length > 2 ? int.Parse(words[2]) - 1 : cards.Count - 1].GetComponent<tk2dUIItem>()
		};
	}

	/// <summary>
	/// Face-down cards print as ##; otherwise rank then suit letter in enum order, so TEN of HEARTS
	/// is 10H.
	/// </summary>
	public static string Name(SolitaireCard card) => !card.IsCardShown ? "##" : "A 2 3 4 5 6 7 8 9 10 J Q K".Split(' ')[(int)card.CardValue - 1] + "CDHS"[(int)card.CardSuit];

	static bool Near(Vector3 v) => Math.Abs(v.x) + Math.Abs(v.y) + Math.Abs(v.z) < 0.01;

	static string Top(SolitaireCardPileGUI pile) => pile.GetTopCard() == null ? "-" : Name(pile.GetTopCard());

	public static string Print()
	{
		var d = Displayer;
		var lines = new List<string> { "score " + d.m_ScoreGameObject.GetComponent<TextComponent>().text + "  stock " + d.m_StockGUI.m_StockCards.Count + "  waste " + Top(d.m_StockGUI),
			"f1 " + Top(Piles["f1"]) + "  f2 " + Top(Piles["f2"]) + "  f3 " + Top(Piles["f3"]) + "  f4 " + Top(Piles["f4"]) };
		for (var i = 1; i <= 7; i++)
			lines.Add(string.Join(" ", Piles["t" + i].m_Cards.Select(c => Name(c.Card)).Prepend("t" + i)));
		if (d.m_hintAnimation.gameObject.activeSelf)
			lines.Add("hint over " + Piles.Values.SelectMany(p => p.m_Cards).Where(c => Near(c.transform.position - d.m_hintAnimation.transform.position)).Select(c => Name(c.Card)).FirstOrDefault());
		if (!d.m_Footer.activeSelf)
			lines.Add("footer hidden  table at " + d.m_Table.transform.position);
		foreach (var popup in Object.FindObjectsOfType<SolitaireWinPopUp>())
			lines.Add("win popup score " + popup.displayedScoreProp + "  fireworks " + (popup.m_fireworkLeft.isPlaying ? "on" : "off"));
		foreach (var source in Object.FindObjectsOfType<AudioSource>().Where(s => s.loop && s.isPlaying))
			lines.Add("looping " + source.clip.name);
		// A cloud that is switched off, unmarked and showing 500 prints as 2 off 500 when it is
		// cloud 2; TrimEnd drops the space left by a cloud with no text.
		lines.Add("clouds " + string.Join("  ", Clouds.getAllClouds().Select((c, i) => (i + 1 + (c.GetComponent<tk2dUIItem>().enabled ? " on" : " off")
			+ (c.selectedMarker.activeSelf ? "* " : " ") + c.GetComponent<TextComponent>().text).TrimEnd())));
		// With Main's WriteLine, the final newline leaves a blank line between screens.
		return string.Join("\n", lines) + "\n";
	}
}
