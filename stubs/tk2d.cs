// Stand-in for 2D Toolkit (tk2d): a UI item that the host clicks, and a sprite's colour.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnClick;

	// The host's click.
	public void Click()
	{
		if (enabled && gameObject.activeInHierarchy && OnClick != null) OnClick();
	}
}

public class tk2dSprite : MonoBehaviour
{
	public Color color { get; set; } = new Color(1, 1, 1, 1);
}
