/*
 * Moves a centered sprite in a straight line at constant speed. MoveCard places it at the start
 * and stores the target and unit direction. Update counts down waitTime, notifies the registered
 * callback once when motion begins, then steps toward the destination each frame until it snaps
 * there and sets DoneMoving.
 */
using UnityEngine;

public class SgoMove : MonoBehaviour {

	public float waitTime;
	public Vector3 destination;
	private Vector3 direction;
	/// <summary>
	/// Units per second; overwritten by each MoveCard call.
	/// </summary>
	private float velocity = 500.0f;
	
	private SpriteGameObject sgo;

	// doneMoving signal it done semi permanent
	private bool doneMoving;
	// moving is a temporary flag reset at the top of destination 
	// and used to determine animation done prior to destination
	private bool moving;
	// inmotion start after WaitTime Done
	private bool isInMotion;

	public  int userVar=-1;
	
	public bool IsInMotion { get { return isInMotion; } } 
	private IMoveStartedCallBack 	callBack;
	
	void Awake()
	{
		sgo = gameObject.GetComponent<SpriteGameObject>();
		sgo.Flags = SpriteGameObject.ESpriteImageOriginFlags.ESIOF_Center;
	}

	public void RegisterMoveStarted(IMoveStartedCallBack cb)
	{
		callBack = cb;
	}	

	public bool DoneMoving
	{
		get { return doneMoving; }
	}
	
	public void ShowHide(bool show)
	{
		sgo.Visible = show;
	}
	
	public void MoveCard(Vector3 fromPos, Vector3 toPos, float velocity, float waitTime)
	{
		sgo.gameObject.transform.position = fromPos;
		destination = toPos;
		direction = toPos - fromPos;
		direction.Normalize();
		this.velocity = velocity;
		this.waitTime = waitTime;
		moving = true;
		doneMoving = false;
		isInMotion = false;
	}

	public void MoveCardFromCurrent(Vector3 toPos, float velocity, float waitTime)
	{
		Vector3 fromPos = sgo.gameObject.transform.position;
		MoveCard(fromPos,toPos,velocity,waitTime);
	}
	
	void Update ()
	{
		if(moving)
		{
			if(waitTime > 0.0f)
			{
				waitTime -= Time.deltaTime;
			}
			else
			{
				// isInMotion is false on the first moving frame after the wait, so MoveStarted
				// fires once per move.
				if(isInMotion == false)
				{
					if(callBack!=null)
					{
						callBack.MoveStarted(this);
					}
				}
				isInMotion = true;
				float dist = Vector3.Distance(destination,gameObject.transform.position);
				float moveIt = velocity*Time.deltaTime;
				// The sprite snaps to the target when this frame's step would reach or pass it,
				// which avoids overshoot. For example, velocity 500 at deltaTime 0.02 moves 10
				// units, so a remaining distance of 8 snaps.
				if(moveIt >= dist)
				{
					gameObject.transform.position = destination;
					moving = false;
					doneMoving = true;
					isInMotion = false;
				}
				else
				{
					Vector3 moveBy = direction * moveIt;
					gameObject.transform.position += moveBy;
				}
			}
		}
	}
}
