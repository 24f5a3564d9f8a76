using UnityEngine;

namespace MelriRia
{
	// The object of one logical card: face up it stands at 0 degrees, face down at 180.
	public class SolitaireCardGUI : MonoBehaviour
	{
		public SolitaireCard Card { get; private set; }

		public void initCard(SolitaireCard i_Card)
		{
			Card = i_Card;
			transform.eulerAngles = new Vector3(0, 180, 0);
		}

		public void FlipCard()
		{
			Card.IsCardShown = !Card.IsCardShown;
			transform.eulerAngles = new Vector3(0, Card.IsCardShown ? 0 : 180, 0);
		}

		// An inactive card cannot be tapped.
		public void setCardActive(bool i_status)
		{
			GetComponent<tk2dUIItem>().enabled = i_status;
		}
	}
}
