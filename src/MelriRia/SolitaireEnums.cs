/*
 * ACE is 1, so a value's number is its rank; suits count from 0 to 3.
 */
namespace MelriRia
{
	public enum eCardValue { ACE = 1, TWO, THREE, FOUR, FIVE, SIX, SEVEN, EIGHT, NINE, TEN, JACK, QUEEN, KING }

	public enum eCardSuit { CLUBS, DIAMONDS, HEARTS, SPADES }

	public enum eCardPileType { STOCK, FOUNDATION, TABLEAU }
}
