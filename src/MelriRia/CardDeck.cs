/*
 * Makes 52 distinct cards, value i % 13 + 1 and suit i / 13 for i = 0 to 51, shuffled by inserting
 * each at a random index up to i.
 */
using System;
using System.Collections.Generic;

namespace MelriRia
{
	public class CardDeck
	{
		private List<SolitaireCard> m_Cards = new List<SolitaireCard>();

		public CardDeck()
		{
			var random = new Random();
			for (var i = 0; i < 52; i++)
			{
				m_Cards.Insert(random.Next(i + 1), new SolitaireCard((eCardValue)(i % 13 + 1), (eCardSuit)(i / 13)));
			}
		}
		public List<SolitaireCard> Cards
		{
			get { return m_Cards; }
		}
	}
}
