/*
 * Shows a solitaire game on screen by keeping one card view for each model card in a dictionary.
 * createSolitaireGameObject fills that dictionary, and nearly every other call looks a card up in
 * it, so a card must be created before it is moved, flipped or shaken. A move is shown by
 * reparenting the card's view and letting the target pile or stock view place it, with a sound.
 * Both shakes and the hint flash share one isShaking flag, so only one of them runs at a time.
 * resetGame and WinAnimation destroy all card views, and resetGame also restores the piles and the
 * table for a new deal.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Network.Utilities;

namespace MelriRia
{
	public class SolitaireDisplayer : MonoBehaviour
	{
		public tk2dUIItem m_MoreGamesButton;
		public tk2dUIItem m_NewGameButton;
		public tk2dUIItem m_HintButton;
		public tk2dUIItem m_UndoButton;
		public tk2dUIItem m_DeckButton;
		
		public GameObject m_Footer;
		public GameObject m_Table;
		public GameObject m_FoundationPilesGameObject;
		public GameObject m_ScoreGameObject;
		public GameObject m_SolitaireCard;

		public tk2dSprite m_hintAnimation;

		public SolitaireCardPileGUI[] m_SolitaireCardPileGUI;
		public StockGUI 	m_StockGUI;

		public AudioClip m_wrongMoveSound;
		public AudioClip m_startGameSound;
		public AudioClip m_cardTapSound;
		public AudioClip m_hintSound;
		public AudioClip m_stockSound;
		public AudioClip m_cardAnimationSound;
	
		CardDeck m_CardDeck;
		Solitaire m_SolitaireController;
		ITextComponent m_ScoreTextComponent;
		/// <summary>
		/// Maps each model card to its view. Entries are added only in createSolitaireGameObject,
		/// and an indexer lookup throws for a card that was never created.
		/// </summary>
		Dictionary<SolitaireCard, SolitaireCardGUI> m_SolitaireCardGUIDictionary;
		/// <summary>
		/// The table's starting world position, saved in Awake. WinAnimation slides the table 800
		/// units up from it and resetGame puts it back.
		/// </summary>
		Vector3 tablePosition;
		/// <summary>
		/// Set while either shake or the hint flash runs and cleared by that tween's completion
		/// handler, so a second shake or hint called meanwhile does nothing.
		/// </summary>
		bool isShaking;
		
		void Awake()
		{
			tablePosition = m_Table.transform.position;
			m_ScoreTextComponent = (ITextComponent) m_ScoreGameObject.GetComponent(typeof(ITextComponent));
			m_SolitaireCardGUIDictionary = new Dictionary<SolitaireCard, SolitaireCardGUI>();
			m_SolitaireController = GetComponent<Solitaire>();
			SetScoreText("0");
			m_HintButton.OnClick += onHintPressed;
		}

		public void FlipCardAndSetActive(SolitaireCard i_solitaireCard, bool i_status)
		{
			this.m_SolitaireCardGUIDictionary[i_solitaireCard].FlipCard();
			this.m_SolitaireCardGUIDictionary[i_solitaireCard].setCardActive(i_status);
		}
		
		/// <summary>
		/// Clones the card prefab, binds the view to the model card and registers the pair.
		/// Dictionary.Add throws if the same card is added twice, so each card is created once per
		/// deal.
		/// </summary>
		public SolitaireCardGUI createSolitaireGameObject(SolitaireCard i_Card)
		{
			var cardObject = GameObject.Instantiate(m_SolitaireCard);
			var solitaireCard = cardObject.GetComponent<SolitaireCardGUI>();
			solitaireCard.initCard(i_Card);
			m_SolitaireCardGUIDictionary.Add(i_Card, solitaireCard);
			return solitaireCard;
		}
		
		public void PlaceCardOnTopPile(SolitaireCard solitaireCard, ICardPile i_CardPile, bool isTween)
		{
			// A sound plays only when the animation clip is assigned. A tweened placement plays
			// the animation sound with a 0.3 second block, and an instant one plays the tap sound
			// with a 0.2 second block.
			if (m_cardAnimationSound != null)
			{
				if (isTween)
				{
					SoundManager.sharedManager().playEffectAndBlockForInterval(m_cardAnimationSound, "cardAnimation", 0.3f);
				}
				else
				{
					SoundManager.sharedManager().playEffectAndBlockForInterval(m_cardTapSound, "cardTap", 0.2f);
				}
			}
			var solitaireCardGUI = this.m_SolitaireCardGUIDictionary[solitaireCard];

			var topCard = i_CardPile.GetTopCard();
			// A card placed on a face-up top card outside the stock becomes a child of that card's
			// view, so it moves along when the top card moves later. On face-down tops and on the
			// stock it stays under the displayer.
			if (topCard != null && topCard.IsCardShown && i_CardPile.GetPileType() != eCardPileType.STOCK)
			{
				// worldPositionStays is true, so reparenting leaves the card where it is on
				// screen, and SetCardPosition then moves it from there.
				solitaireCardGUI.transform.SetParent(this.m_SolitaireCardGUIDictionary[topCard].transform, true);
			}
			else
			{
				solitaireCardGUI.transform.SetParent(this.transform, true);
			}
			
			i_CardPile.SetCardPosition(solitaireCardGUI, isTween);
		}

		public void UndoStockMove()
		{
			m_StockGUI.UndoMove();
		}

		public void PlaceCardToStock(SolitaireCard solitaireCard)
        {
            m_StockGUI.PlaceCardToStock(this.m_SolitaireCardGUIDictionary[solitaireCard]);
        }

		public void FlipCard(SolitaireCard solitaireCard)
		{
			m_SolitaireCardGUIDictionary[solitaireCard].FlipCard();
		}

		public void SetCardWastePosition(SolitaireCard nextCard)
		{
			SoundManager.sharedManager().playEffect(m_stockSound);
			
			m_StockGUI.SetCardPosition(this.m_SolitaireCardGUIDictionary[nextCard], false);
		}
		
		public void SetScoreText(string i_text)
		{
			this.m_ScoreTextComponent.text = i_text;
		}
		
		public void ShakeUndoButton()
		{
			if (!isShaking)
			{
				isShaking = true;
				m_UndoButton.gameObject.transform.shake(1f, new Vector3(0, 0, 0.5f), GoShakeType.Eulers, 1, false).setOnCompleteHandler(tween => isShaking = false);
			}
		}

		public void ShakeCard(SolitaireCard i_solitaireCard)
		{
			if (!isShaking)
			{
				isShaking = true;
				SoundManager.sharedManager().playEffect(m_wrongMoveSound);
				m_SolitaireCardGUIDictionary[i_solitaireCard].transform.shake(0.7f, new Vector3(0, 0, 1), GoShakeType.Eulers, 1, false).setOnCompleteHandler(tween => isShaking = false);
			}
		}

		/// <summary>
		/// Card views are destroyed first. The table then slides 800 units up over half a second,
		/// and only when that ends is the popup created, with moves as its score.
		/// </summary>
		public void WinAnimation(int moves, Action onComplete)
		{
			deleteAllCards();
			m_Table.transform.positionTo(0.5f, tablePosition + new Vector3(0, 800, 0), false).setOnCompleteHandler(t => SolitaireWinPopUp.Create(moves, onComplete));
			m_Footer.SetActive(false);
		}
		
		/// <summary>
		/// Takes the first card, in dictionary order, that is face up, passes the filters below and
		/// gets a target pile from the controller, and flashes the hint over it. If no card
		/// qualifies, nothing is shown.
		/// </summary>
		public void onHintPressed()
		{
			foreach(var solitaireCard in m_SolitaireCardGUIDictionary.Keys)
			{
				if (solitaireCard.IsCardShown)
				{
					if (solitaireCard.CardPile.GetPileType() == eCardPileType.STOCK)
					{
						// In the stock only the top card counts, so the cards beneath it are
						// skipped.
						if (!solitaireCard.Equals(solitaireCard.CardPile.GetTopCard()))
							continue;
					}
					
					// On a foundation, aces and twos are never offered, and of the other cards
					// only the top card is considered.
					if (solitaireCard.CardPile.GetPileType() == eCardPileType.FOUNDATION && (solitaireCard.CardValue == eCardValue.ACE || solitaireCard.CardValue == eCardValue.TWO))
						continue;
					
					if (solitaireCard.CardPile.GetPileType() == eCardPileType.FOUNDATION && !solitaireCard.Equals(solitaireCard.CardPile.GetTopCard()))
						continue;
					
					var pile = m_SolitaireController.FindNextMove(solitaireCard);
									
					if (pile != null)
					{
						var pos = m_SolitaireCardGUIDictionary[solitaireCard].transform.position;
						AnimateHint(pos);
						return;
					}
				}
			}
		}

		/// <summary>
		/// Brings the view back to a fresh deal: it destroys the cards, resets the foundation, pile
		/// and stock views, shows the footer again and moves the table back to its saved position,
		/// which undoes WinAnimation.
		/// </summary>
		public void resetGame()
		{
			SetScoreText("0");
			deleteAllCards();
			
			foreach (var item in m_FoundationPilesGameObject.GetComponentsInChildren<FoundationGUI>())
			{
				item.Reset();
			}
			
            for(var i = 0; i < m_SolitaireCardPileGUI.Length; i++)
            {
                m_SolitaireCardPileGUI[i].Reset();
            }
			
			m_Footer.SetActive(true);
			m_Table.transform.position = tablePosition;
            m_StockGUI.Reset();
			m_SolitaireCardGUIDictionary.Clear();
			
			SoundManager.sharedManager().playEffect(m_startGameSound);
		}
		
		/// <summary>
		/// Shows the hint sprite at full alpha over the point, fades it to zero over one second,
		/// then hides it and clears isShaking.
		/// </summary>
		void AnimateHint(Vector3 position)
		{
			if (!isShaking)
			{
				isShaking = true;
						
				m_hintAnimation.color = new Color(m_hintAnimation.color.r, m_hintAnimation.color.g, m_hintAnimation.color.b, 1);
				m_hintAnimation.gameObject.SetActive(true);
				// The sprite's z is 0.0001 less than the card's, so the two do not sit at the same
				// depth.
				m_hintAnimation.gameObject.transform.position = position - new Vector3(0, 0, 0.0001f);
				
				var tween = m_hintAnimation.Fade(1, 0);
				tween.easeType = GoEaseType.Linear;

				var dummyTween = new GoTween(m_hintAnimation, 1, new GoTweenConfig());

				Go.addTween(dummyTween);
				Go.addTween(tween);
				
				SoundManager.sharedManager().playEffect(m_hintSound);
				
				tween.setOnCompleteHandler(t => {m_hintAnimation.gameObject.SetActive(false); isShaking = false;});	
			}

		}
		
		public void SetAllCardActive(bool status)
        {
            foreach (var solitaireCard in m_SolitaireCardGUIDictionary.Keys)
            {
				this.m_SolitaireCardGUIDictionary[solitaireCard].setCardActive(status);
            }
        }
		
		/// <summary>
		/// Views are destroyed inside the loop and the dictionary is cleared only afterwards,
		/// because changing it during the foreach would throw.
		/// </summary>
		void deleteAllCards()
		{
			foreach (var solitaireCard in m_SolitaireCardGUIDictionary.Keys)
			{
				var solitaireCardGUI = this.m_SolitaireCardGUIDictionary[solitaireCard];
				GameObject.Destroy(solitaireCardGUI.gameObject);
			}
			
			m_SolitaireCardGUIDictionary.Clear();
		}
	}
}
