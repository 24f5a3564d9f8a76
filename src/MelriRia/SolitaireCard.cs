/*
 * Value and suit are fixed when the card is made; its face state and its current pile are set by
 * the piles and the card objects.
 */
namespace MelriRia
{
	public class SolitaireCard
	{
		public SolitaireCard(eCardValue i_CardValue, eCardSuit i_CardSuit)
		{
			CardValue = i_CardValue;
			CardSuit = i_CardSuit;
		}
		public eCardValue CardValue { get; private set; }
		public eCardSuit CardSuit { get; private set; }
		public bool IsCardShown { get; set; }
		public ICardPile CardPile { get; set; }
	}
}
