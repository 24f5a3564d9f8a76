using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// One recorded move, kept for undo. Parent and FlippedCard are filled in after construction:
	/// the card's earlier transform parent, and the card turned over by the move, if any.
	/// </summary>
	public class SolitaireMove
	{
		private SolitaireCard m_SolitaireCard;
		private SolitaireCard m_FlippedCard;
		private ICardPile m_FromPile;
		private ICardPile m_ToPile;
		private Transform m_Parent;
		
		public SolitaireMove(SolitaireCard i_SolitaireCard, ICardPile i_FromPile, ICardPile i_ToPile)
		{
			m_SolitaireCard = i_SolitaireCard;
			m_FromPile = i_FromPile;
			m_ToPile = i_ToPile;
		}
		public Transform Parent
		{
			get { return m_Parent; }
			set { m_Parent = value; }
		}
		public SolitaireCard FlippedCard
		{
			get { return m_FlippedCard; }
			set { m_FlippedCard = value; }
		}
		public ICardPile FromPile
		{
			get { return m_FromPile; }
			set { m_FromPile = value; }
		}
		public ICardPile ToPile
		{
			get { return m_ToPile; }
			set { m_ToPile = value; }
		}
		public SolitaireCard SolitaireCard
		{
			get { return m_SolitaireCard; }
			set { m_SolitaireCard = value; }
		}
	}
}
