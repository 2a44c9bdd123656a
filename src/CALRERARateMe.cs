/*
 * Shows or hides a rate-the-app prompt based on the game center's RateMe check. The yes button
 * disables the nag and opens the review page; the no-thanks button moves the nag threshold. Both
 * then call Show, so the prompt's sprites and buttons match the new answer. Without a game center,
 * Show leaves everything unchanged.
 */
using UnityEngine;

public class CALRERARateMe : MonoBehaviour {
	public CALRERAGameCenter gameCenter = null;
	public ButtonScript yesButton = null;
	public ButtonScript noThanksButton = null;
	
	void Awake() 
	{
	}
	
	/// <summary>
	/// Receives presses from the buttons Start registered this object with; any other button is
	/// ignored.
	/// </summary>
	void ButtonPressed(ButtonScript bs) {
		if (bs == yesButton) 
		{
			if (gameCenter) {
				gameCenter.DisableRateMe();
			}
			Application.OpenURL("http://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?id=APP_STORE_ID&onlyLatestVersion=false&type=Purple+Software");
			Show();
		} else if (bs == noThanksButton) {
			if (gameCenter) {
				gameCenter.ResetRateMeNag();
			}
			Show();
		}
	}
	
	public void Show() 
	{
		bool visible = false;
		if (gameCenter) {
			visible = gameCenter.RateMe();
			
			// Make sure all sprites are properly visible or non visible
			SpriteGameObject[] sgos = transform.GetComponentsInChildren<SpriteGameObject>();
			foreach(SpriteGameObject sgo in sgos) {
				sgo.GetComponent<Renderer>().enabled = visible;
			}
			// our sprite is a parent
			SpriteGameObject sg = gameObject.GetComponent<SpriteGameObject>();
			// Needs a SpriteGameObject with a Renderer on this object itself.
			sg.GetComponent<Renderer>().enabled = visible;
			
			if (yesButton) {
				yesButton.Enable(visible, false);
			}
			if (noThanksButton) {
				noThanksButton.Enable(visible, false);
			}
		}
	}
	void Start() {
		if (yesButton) {
			yesButton.AddListener(gameObject);
		}
		if (noThanksButton) {
			noThanksButton.AddListener(gameObject);
		}
	}
}
