/*
 * Holds the first Renderer found on this object or its children, fetched in Awake.
 */
using UnityEngine;

public class RevealObject : MonoBehaviour 
{
	public Renderer rend;

	void Awake ()
	{
		rend = GetComponentInChildren<Renderer>();
	}
	
	
	void Start () 
	{
		
	}
	
	void Update ()
	{
		
	}
}
