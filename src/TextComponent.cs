/*
 * Holds its text in a plain property and draws nothing.
 */
using UnityEngine;

public class TextComponent : MonoBehaviour, ITextComponent
{
	public string text { get; set; }
}
