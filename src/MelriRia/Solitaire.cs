/*
 * Plays the game on the displayer's piles: Awake hooks the new-game, undo and deck buttons, and
 * Start deals. A tap asks FindNextMove for a destination, moves the card with all the cards on it,
 * turns up a bared tableau card, records the move and checks for a win. m_CardGUIs maps each card
 * to its object and is rebuilt with every deal.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	// The rules. Every move, draw and turn-back is kept for undo; the score is the number kept.
	public class Solitaire : MonoBehaviour
	{
		SolitaireDisplayer m_Displayer;
		FoundationGUI[] m_Foundations;
		StockGUI m_Stock;
		Stack<SolitaireMove> m_Moves = new Stack<SolitaireMove>();
		Dictionary<SolitaireCard, SolitaireCardGUI> m_CardGUIs = new Dictionary<SolitaireCard, SolitaireCardGUI>();

		void Awake()
		{
			m_Displayer = GetComponent<SolitaireDisplayer>();
			// Child order matters: FindNextMove tries foundations in it, so an ace goes to the
			// first empty one.
			m_Foundations = m_Displayer.m_FoundationPilesGameObject.GetComponentsInChildren<FoundationGUI>();
			m_Stock = m_Displayer.m_StockGUI;
			m_Displayer.m_NewGameButton.OnClick += NewGame;
			m_Displayer.m_UndoButton.OnClick += Undo;
			m_Displayer.m_DeckButton.OnClick += onDeckPressed;
		}

		void Start()
		{
			NewGame();
		}

		public void NewGame()
		{
			m_Displayer.resetGame();
			m_Moves.Clear();
			m_CardGUIs.Clear();
			foreach (var card in new CardDeck().Cards)
			{
				var cardGUI = m_Displayer.createSolitaireGameObject(card);
				cardGUI.GetComponent<tk2dUIItem>().OnClick += () => onCardTapped(card);
				m_CardGUIs.Add(card, cardGUI);
				m_Displayer.PlaceCardToStock(card);
			}
			m_Displayer.SetAllCardActive(false);
			var tableau = m_Displayer.m_SolitaireCardPileGUI;
			// Pile i, counted from 0, gets i + 1 cards from the stock top, and then its top card
			// is turned up: 28 cards are dealt and 24 are left to draw.
			for (var i = 0; i < tableau.Length; i++)
			{
				for (var j = 0; j <= i; j++)
					m_Displayer.PlaceCardOnTopPile(m_Stock.RemoveCards(m_Stock.GetStockTopCard())[0], tableau[i], false);
				m_Displayer.FlipCardAndSetActive(tableau[i].GetTopCard(), true);
			}
		}

		// A top card goes to a foundation first; a card under others moves only from the tableau.
		public ICardPile FindNextMove(SolitaireCard i_Card)
		{
			var pile = i_Card.CardPile;
			var isTopCard = i_Card == pile.GetTopCard();
			if (!isTopCard && pile.GetPileType() != eCardPileType.TABLEAU)
				return null;
			if (isTopCard && pile.GetPileType() != eCardPileType.FOUNDATION)
			{
				foreach (var foundation in m_Foundations)
				{
					var topCard = foundation.GetTopCard();
					if (topCard == null ? i_Card.CardValue == eCardValue.ACE : topCard.CardSuit == i_Card.CardSuit && topCard.CardValue + 1 == i_Card.CardValue)
						return foundation;
				}
			}
			foreach (var tableau in m_Displayer.m_SolitaireCardPileGUI)
			{
				var topCard = tableau.GetTopCard();
				// An empty tableau takes only a king; otherwise its top must be face up, of the
				// other colour and one rank higher, e.g. JD onto QC.
				if (tableau != pile && (topCard == null ? i_Card.CardValue == eCardValue.KING : topCard.IsCardShown && IsRed(topCard) != IsRed(i_Card) && topCard.CardValue == i_Card.CardValue + 1))
					return tableau;
			}
			return null;
		}

		static bool IsRed(SolitaireCard i_Card)
		{
			return i_Card.CardSuit == eCardSuit.DIAMONDS || i_Card.CardSuit == eCardSuit.HEARTS;
		}

		void onCardTapped(SolitaireCard i_Card)
		{
			var toPile = FindNextMove(i_Card);
			if (toPile == null)
			{
				m_Displayer.ShakeCard(i_Card);
				return;
			}
			var fromPile = i_Card.CardPile;
			var move = new SolitaireMove(i_Card, fromPile, toPile);
			// Kept so that Undo can return the card's object to this parent.
			move.Parent = m_CardGUIs[i_Card].transform.parent;
			foreach (var card in fromPile.RemoveCards(i_Card))
				m_Displayer.PlaceCardOnTopPile(card, toPile, true);
			var topCard = fromPile.GetTopCard();
			// Only a tableau turns up its bared card, and the move records it so that Undo turns
			// it down again.
			if (fromPile.GetPileType() == eCardPileType.TABLEAU && topCard != null && !topCard.IsCardShown)
			{
				m_Displayer.FlipCardAndSetActive(topCard, true);
				move.FlippedCard = topCard;
			}
			AddMove(move);
			// The game is won when every foundation is topped by a king; the move count goes to
			// the win animation as the score.
			if (Array.TrueForAll(m_Foundations, foundation => foundation.GetTopCard() != null && foundation.GetTopCard().CardValue == eCardValue.KING))
				m_Displayer.WinAnimation(m_Moves.Count, NewGame);
		}

		void onDeckPressed()
		{
			var card = m_Stock.GetStockTopCard();
			if (card != null)
			{
				DrawCard(card);
				AddMove(new SolitaireMove(card, m_Stock, m_Stock));
			}
			else if (m_Stock.GetTopCard() != null)
			{
				// Repeats until the waste is empty; the deck test expects the first card drawn to
				// end on the stock top again.
				while (m_Stock.GetTopCard() != null)
					m_Displayer.UndoStockMove();
				// A turn-back is kept without a card.
				AddMove(new SolitaireMove(null, m_Stock, m_Stock));
			}
		}

		void DrawCard(SolitaireCard i_Card)
		{
			// Runs before the flip, because StockGUI.RemoveCards picks the stock or the waste by
			// the card's face.
			m_Stock.RemoveCards(i_Card);
			m_Displayer.FlipCardAndSetActive(i_Card, true);
			m_Displayer.SetCardWastePosition(i_Card);
		}

		void AddMove(SolitaireMove i_Move)
		{
			m_Moves.Push(i_Move);
			m_Displayer.SetScoreText(m_Moves.Count.ToString());
		}

		void Undo()
		{
			if (m_Moves.Count == 0)
			{
				m_Displayer.ShakeUndoButton();
				return;
			}
			var move = m_Moves.Pop();
			// A card move goes back from ToPile to FromPile, a draw goes to UndoStockMove, and a
			// turn-back redraws the whole stock, which by then holds just the turned-back cards
			// because later moves are undone first.
			if (move.ToPile.GetPileType() != eCardPileType.STOCK)
			{
				if (move.FlippedCard != null)
					m_Displayer.FlipCardAndSetActive(move.FlippedCard, false);
				foreach (var card in move.ToPile.RemoveCards(move.SolitaireCard))
					m_Displayer.PlaceCardOnTopPile(card, move.FromPile, true);
				m_CardGUIs[move.SolitaireCard].transform.SetParent(move.Parent, true);
			}
			else if (move.SolitaireCard != null)
				m_Displayer.UndoStockMove();
			else
				while (m_Stock.GetStockTopCard() != null)
					DrawCard(m_Stock.GetStockTopCard());
			m_Displayer.SetScoreText(m_Moves.Count.ToString());
		}
	}
}
