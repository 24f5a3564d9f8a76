using System.Collections.Generic;

namespace MelriRia
{
	public interface ICardPile
	{
		SolitaireCard GetTopCard();
		eCardPileType GetPileType();
		void SetCardPosition(SolitaireCardGUI i_SolitaireCardGUI, bool isTween);
		// Takes the card and the cards on it off, bottom first.
		List<SolitaireCard> RemoveCards(SolitaireCard i_SolitaireCard);
	}
}
