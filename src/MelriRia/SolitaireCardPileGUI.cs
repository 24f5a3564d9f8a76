/*
 * A placed card object goes to the position for its index and has its CardPile set to this pile;
 * RemoveCards cuts off a card together with every card above it. Subclasses override the pile type
 * and, in StockGUI, the position and the list used.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	// A tableau pile: each card lies m_CardOffset further on than the card under it.
	public class SolitaireCardPileGUI : MonoBehaviour, ICardPile
	{
		public Vector3 m_CardOffset;
		// The cards on this pile, bottom first.
		public List<SolitaireCardGUI> m_Cards = new List<SolitaireCardGUI>();

		public SolitaireCard GetTopCard()
		{
			return m_Cards.Count == 0 ? null : m_Cards[m_Cards.Count - 1].Card;
		}

		public virtual eCardPileType GetPileType()
		{
			return eCardPileType.TABLEAU;
		}

		public void SetCardPosition(SolitaireCardGUI i_SolitaireCardGUI, bool isTween)
		{
			// The index is the count before adding, so the first card sits on the pile itself;
			// with offset (0, -30, -1) the third card is 60 lower and 2 nearer.
			var position = CardPosition(m_Cards.Count);
			m_Cards.Add(i_SolitaireCardGUI);
			i_SolitaireCardGUI.Card.CardPile = this;
			if (isTween)
				i_SolitaireCardGUI.transform.positionTo(0.3f, position, false);
			else
				i_SolitaireCardGUI.transform.position = position;
		}

		public virtual List<SolitaireCard> RemoveCards(SolitaireCard i_SolitaireCard)
		{
			return RemoveCards(m_Cards, i_SolitaireCard);
		}

		public virtual void Reset()
		{
			m_Cards.Clear();
		}

		protected virtual Vector3 CardPosition(int i_Index)
		{
			return transform.position + m_CardOffset * i_Index;
		}

		protected static List<SolitaireCard> RemoveCards(List<SolitaireCardGUI> i_Cards, SolitaireCard i_SolitaireCard)
		{
			// A card that is not in the list gives index -1, and GetRange then throws.
			var index = i_Cards.FindIndex(cardGUI => cardGUI.Card == i_SolitaireCard);
			var removed = i_Cards.GetRange(index, i_Cards.Count - index);
			i_Cards.RemoveRange(index, removed.Count);
			return removed.ConvertAll(cardGUI => cardGUI.Card);
		}
	}
}
