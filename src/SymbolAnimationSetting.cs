/*
 * Bundles the settings for one symbol animation: two animation names, two speeds, two WrapMode
 * values and a keep-cycling flag. Values are set only in the constructor and read back through
 * get-only properties, so an instance does not change after it is built.
 */
using UnityEngine;

public class SymbolAnimationSetting {
	
	string animName = string.Empty;
	string blendAnimName = string.Empty;
	/// <summary>
	/// These defaults (speed 1, Once, Loop) never survive, because the only constructor assigns
	/// every field.
	/// </summary>
	float animSpeed = 1.0f;
	float animSpeed2 = 1.0f;
	WrapMode animWrapMode1 = WrapMode.Once;
	WrapMode animWrapMode2 = WrapMode.Loop;
	bool animKeepCycling = false;
	
	public SymbolAnimationSetting(string animName, string blendAnimName, float speed, float speed2, WrapMode wrapMode1, WrapMode wrapMode2, bool keepCycling) {
		this.animName = animName;
		this.blendAnimName = blendAnimName;
		this.animSpeed = speed;
		this.animSpeed2 = speed2;
		this.animWrapMode1 = wrapMode1;
		this.animWrapMode2 = wrapMode2;
		this.animKeepCycling = keepCycling;
	}
	
	public string AnimName { get { return animName; } }
	public string BlendAnimName { get { return blendAnimName; } }
	public float AnimSpeed { get { return animSpeed; } }
	public float AnimSpeed2{ get { return animSpeed2; } }
	public WrapMode AnimWrapMode1 { get { return animWrapMode1; } }
	public WrapMode AnimWrapMode2 { get { return animWrapMode2; } }
	public bool AnimKeepCycling { get { return animKeepCycling; } }
}
