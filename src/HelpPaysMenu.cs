/*
 * One page in a chain of help and pay-table screens, each shown by enabling its own camera. DoMenu
 * switches from the main menu camera to this page. The return button switches back, and the next
 * button hides this page and calls the next page's DoMenu. Each time a page is shown or left, the
 * device ID text is cleared.
 */
using UnityEngine;

public class HelpPaysMenu : MonoBehaviour {
	public ButtonScript returnToMainMenu = null;
	public MenuScreen mainMenu = null;
	public ReelControlFSM baseGameControlFSM = null;
	public ButtonScript nextHelpButton = null;
	public HelpPaysMenu nextHelpMenu = null;
	public TextMesh deviceID = null;
	
	int taps = 0;
	
	void ButtonPressed(ButtonScript bs) 
	{
		if (bs == returnToMainMenu) 
		{
			SwitchCameras(false);
		} else 
		if (bs == nextHelpButton && nextHelpMenu) // the "e" pay table is the last, no next button
		{
			SwitchMenu();
		}
	}
	
	void SwitchMenu() 
	{
		gameObject.GetComponent<Camera>().enabled = false;
		nextHelpMenu.DoMenu();
	}
	
	void SwitchCameras(bool activateOurs) 
	{
		
		if (activateOurs) {
			taps = 0;
			gameObject.GetComponent<Camera>().enabled = true;
			mainMenu.gameObject.GetComponent<Camera>().enabled = false;
		} else {
			mainMenu.gameObject.GetComponent<Camera>().enabled = true;
			gameObject.GetComponent<Camera>().enabled = false;
		}
		if (deviceID != null)
			deviceID.text = string.Empty;
	}
	
	public void DoMenu() {
		
		SwitchCameras(true);

	}
	
	void Update() {
		// tap 20x to display device ID
		if (gameObject.GetComponent<Camera>().enabled && Input.touchCount > 0) {
			Touch touch = Input.touches[0];
			if (touch.phase == TouchPhase.Ended) {
				taps++;
				// Tap count resets each time the page opens, so the ID appears on the 21st
				// completed touch.
				if (taps>20 && deviceID != null)
					deviceID.text = SystemInfo.deviceUniqueIdentifier;
			}
		}
		
	}
	
	void Start() {
		returnToMainMenu.AddListener(gameObject);
		if (nextHelpButton) {
			nextHelpButton.AddListener(gameObject);
		}
	}
}
