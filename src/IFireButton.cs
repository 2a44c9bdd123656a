/*
 * Exposes a button's center, preference and enabled flags, and game object.
 */
using UnityEngine;

public interface IFireButton
{
	Vector3 CenterPos { get; }
	bool PreferredButton { get; }
	bool ButtonEnabled { get; }
	GameObject GetGameObject();
}
