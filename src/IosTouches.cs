#region Namespaces
using UnityEngine;
using System.Collections.Generic;
#endregion


public class IosTouches : MonoBehaviour {
	#region Properties
	public delegate void PressDelegate();

	private struct STouchEvents {
		public PressDelegate touchDown;
		public PressDelegate touchUp;
	}

	private Camera cam;
	private List<GameObject> pressedObjects;
	private Dictionary<GameObject, STouchEvents> gameObjectToTouchEventsDict;
	#endregion
	
	
	#region Methods-Private
	private Camera FindCamera() {
		// I'm looking for a camera attached to a parent implying we want a camera on the RootAvatar and that game
		// object follows the agent around
		Transform rootAvatarTransform = this.gameObject.transform;
		while (rootAvatarTransform.parent != null) {
			rootAvatarTransform = rootAvatarTransform.parent;
		}
		
		GameObject rootAvatar = rootAvatarTransform.gameObject;
		
		
		Camera childCam = rootAvatar.GetComponentInChildren<Camera>();
		return childCam;
	}

	
	

	#endregion
	
	
	#region Methods-Unity
	public void Awake() {
		this.gameObjectToTouchEventsDict = new Dictionary<GameObject, STouchEvents>();
		this.pressedObjects = new List<GameObject>();
		this.cam = this.FindCamera();
	}
	
	public void RegisterGameObjectForTouchEvents(GameObject go, PressDelegate mouseDown, PressDelegate mouseUp) {
		// A second registration for the same object is ignored; the first delegates stay.
		if (!this.gameObjectToTouchEventsDict.ContainsKey(go)) {
			STouchEvents tes = new STouchEvents();
			tes.touchDown = mouseDown;
			tes.touchUp = mouseUp;
			this.gameObjectToTouchEventsDict[go] = tes;
		}
	}

	private void Update ()
	{
		// Each enabled camera casts its own ray; pressedObjects keeps an object hit by several
		// cameras from getting more than one touch-down, and the first camera to see no touches
		// releases everything.
		foreach (Camera cam in Camera.allCameras) {
			
			// Nothing runs in the editor.
			if (cam != null && cam.enabled && !Application.isEditor) {
				if(Input.GetKeyDown("escape")) {
					Application.Quit();
				}
				
				if (Input.touchCount > 0) {
					// Only the first touch, and only in the frame it begins.
					if (Input.GetTouch(0).phase == TouchPhase.Began) {
		
						Ray inputRay = cam.ScreenPointToRay(Input.GetTouch(0).position);
						
						RaycastHit[] hits = Physics.RaycastAll(inputRay);
	            
						// I had to change this to the RaycastAll because we have a camera inside the TouchSceenController
						// so we don't want to treat that as a hit
						foreach(var hit in hits) {
							// another camera already saw this object pressed
							if (this.pressedObjects.Contains(hit.transform.gameObject)) {
								continue;
							}
							if (this.gameObjectToTouchEventsDict.ContainsKey(hit.transform.gameObject)) {
								this.gameObjectToTouchEventsDict[hit.transform.gameObject].touchDown();
							} else {
								hit.transform.gameObject.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
							}
							
							// Added even without a receiver, so every hit object later gets the
							// matching release.
							this.pressedObjects.Add(hit.transform.gameObject);
						}
					}
				} else if (pressedObjects.Count > 0) {
					foreach(var go in pressedObjects) {
						// destroyed while pressed
						if (go == null) {
							continue;
						}
						if (this.gameObjectToTouchEventsDict.ContainsKey(go)) {
							this.gameObjectToTouchEventsDict[go].touchUp();
						} else {
							go.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
						}
					}
					
					pressedObjects.Clear();
				}
			}
		}
	}
	#endregion
}
