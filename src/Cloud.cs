/*
 * Passes itself to onCloudPress on each click, reading that delegate only then, so it must be set
 * first; Awake needs a tk2dUIItem and Display needs an ITextComponent on the same object.
 */
using System;
using UnityEngine;

public class Cloud : MonoBehaviour {

	public Action<Cloud> onCloudPress;

	public GameObject selectedMarker;

	private tk2dUIItem item;

	void Awake() {
		item = GetComponent<tk2dUIItem>( );
		item.OnClick += ( ) => onCloudPress( this );
	}

	public void Enable() {
		item.enabled = true;
	}

	public void Disable() {
		item.enabled = false;
	}

	public void Display( int win ) {
		GetComponent<ITextComponent>( ).text = win.ToString( );
	}

	public void ShowSelected( bool isSelected ) {
		selectedMarker.SetActive( isSelected );
	}
}
