/*
 * Drawn cards reach the waste through the inherited SetCardPosition, and UndoMove flips the
 * waste's top card and returns it to the stock.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	// The stock (m_StockCards), face down here, and the waste (m_Cards), face up m_CardOffset away.
	public class StockGUI : SolitaireCardPileGUI
	{
		public List<SolitaireCardGUI> m_StockCards = new List<SolitaireCardGUI>();

		public override eCardPileType GetPileType()
		{
			return eCardPileType.STOCK;
		}

		public void PlaceCardToStock(SolitaireCardGUI i_SolitaireCardGUI)
		{
			m_StockCards.Add(i_SolitaireCardGUI);
			i_SolitaireCardGUI.Card.CardPile = this;
			i_SolitaireCardGUI.transform.position = transform.position;
		}

		public SolitaireCard GetStockTopCard()
		{
			return m_StockCards.Count == 0 ? null : m_StockCards[m_StockCards.Count - 1].Card;
		}

		public void UndoMove()
		{
			var cardGUI = m_Cards[m_Cards.Count - 1];
			m_Cards.Remove(cardGUI);
			cardGUI.FlipCard();
			cardGUI.setCardActive(false);
			PlaceCardToStock(cardGUI);
		}

		public override List<SolitaireCard> RemoveCards(SolitaireCard i_SolitaireCard)
		{
			// A face-up card is sought in the waste, a face-down one in the stock.
			return RemoveCards(i_SolitaireCard.IsCardShown ? m_Cards : m_StockCards, i_SolitaireCard);
		}

		public override void Reset()
		{
			base.Reset();
			m_StockCards.Clear();
		}

		protected override Vector3 CardPosition(int i_Index)
		{
			// Waste cards share one spot m_CardOffset from the stock, each 1 nearer in z: with an
			// offset of (100, 0, 0), the third card is at (100, 0, -2) from the stock.
			return transform.position + m_CardOffset + new Vector3(0, 0, -i_Index);
		}
	}
}
