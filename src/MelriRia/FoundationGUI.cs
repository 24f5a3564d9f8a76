/*
 * A tableau-style pile that reports FOUNDATION, which changes the moves Solitaire allows to and
 * from it.
 */
namespace MelriRia
{
	public class FoundationGUI : SolitaireCardPileGUI
	{
		public override eCardPileType GetPileType()
		{
			return eCardPileType.FOUNDATION;
		}
	}
}
