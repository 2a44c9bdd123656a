using UnityEngine;

public class ScreenShot : MonoBehaviour 
{
	private int shot = 0;
	private string baseName = "ScreenShot";
	
	// Use this for initialization
	void Start () 
	{
		// Outside the editor the object is switched off, so the S key never captures.
		if(!Application.isEditor)
		{
			gameObject.SetActive(false);
			enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.S))
		{
			// Numbering restarts at zero on each run.
			string scrName = baseName + shot.ToString() + ".png";
			Application.CaptureScreenshot(scrName);
			++shot;
		}
	}
}
