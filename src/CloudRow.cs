using System;
using UnityEngine;

/// <summary>
/// A row of selectable clouds.
/// </summary>
public class CloudRow : MonoBehaviour {

	private Cloud[ ] clouds;

	/// <summary>
	/// Action to be called when the cloud is selected
	/// </summary>
	public Action<CloudRow> onCloudSelect;

	private Cloud selectedCloud;

	void Awake() {

		// Runs in Awake so the press handlers are attached before any cloud can be tapped;
		// children added later are never in this array or subscribed.
		clouds = GetComponentsInChildren<Cloud>( );
		foreach ( var cloud in clouds ) {
			cloud.onCloudPress += OnCloudPressed;
		}
	}
	/// <summary>
	/// disable all the other clouds
	/// </summary>
	void OnCloudPressed( Cloud pressedCloud ) {

		foreach ( var cloud in clouds ) {
			if ( cloud != pressedCloud ) {
				cloud.Disable( );
			}
		}
		// disable the press cloud too!
		pressedCloud.Disable( );
		// Set before the listener runs, so the listener can read GetSelectedCloud or call Display.
		selectedCloud = pressedCloud;

		// tell the listener that the cloud has been selected
		onCloudSelect.Invoke( this );
	}

	public void Display( int win ) {
		// Throws if no cloud has been pressed yet, since selectedCloud is then null.
		selectedCloud.Display( win );
	}

	public void Enable() {

		foreach ( var cloud in clouds ) {
			cloud.Enable( );
		}
	}
	public void Disable() {

		foreach ( var cloud in clouds ) {
			cloud.Disable( );
		}
	}
	public Cloud GetSelectedCloud() {
		return selectedCloud;
	}
	public Cloud[] getAllClouds() {
		return clouds;
	}

	public void ShowSelected( bool isEnabled ) {
		foreach ( var cloud in clouds ) {
			cloud.ShowSelected( isEnabled );
		}
	}

	void Update() {
	}
}
