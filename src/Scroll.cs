/*
 * Moves this object's local position with the first touch. Each Moved phase turns the finger's
 * movement since the last frame into a fraction of the screen size. Every touched frame adds that
 * fraction times speed and then clamps. Stationary, ended or cancelled touches zero the fractions,
 * so the object moves only while the finger does. Horizontal limits come from rightPivot unless
 * axisY is set.
 */
using UnityEngine;

public class Scroll : MonoBehaviour {
	
	public float speed;
	public float minX;
	public float maxX;
	public float minY;
	public float maxY;
	public float slideMagnitudeX =0f;
	public bool swipe;
	public float slideMagnitudeY =0f;

	public bool axisY;

	public Scroll scroll;
	public Transform rightPivot;
	public Transform leftPivot;
	public bool hitOnly;
	
	Vector2 leftFingerPos 		= Vector2.zero;
	Vector2 leftFingerLastPos 	= Vector2.zero;
	Vector2	leftFingerMovedBy 	= Vector2.zero;
	

	void Start(){
		if (!axisY) {
						// Moving the pivots out from under this object keeps them still while it
						// scrolls, so the limits taken from them stay fixed.
						leftPivot.transform.parent = gameObject.transform.parent;
						rightPivot.transform.parent = gameObject.transform.parent;
						// With rightPivot at local x 500, maxX is -470 and minX is 470. The clamp
						// below takes maxX as its lower bound, so x stays within -470..470.
						maxX = rightPivot.localPosition.x*-1 + 30;
						minX = rightPivot.localPosition.x -30;
				}
	}
	void Update()
	{
		if (Input.touchCount >= 1)
		{
			Touch leftFinger = Input.GetTouch(0);
			
			// Starting the event
			if (leftFinger.phase == TouchPhase.Began)
			{
				leftFingerPos	= Vector2.zero;
				leftFingerLastPos= Vector2.zero;
				leftFingerMovedBy= Vector2.zero;
				slideMagnitudeX = 0f;
				slideMagnitudeY = 0f;
				leftFingerPos		= leftFinger.position;
			}
			// Ongoing event
			else if (leftFinger.phase == TouchPhase.Moved)
			{
				swipe= true;
				leftFingerMovedBy	= leftFinger.position - leftFingerPos;
				leftFingerLastPos	= leftFingerPos;
				leftFingerPos		= leftFinger.position;
				// A 108-pixel move on a 1080-wide screen gives 0.1, which moves x by 0.1 times
				// speed.
				slideMagnitudeX = leftFingerMovedBy.x  / Screen.width;
				slideMagnitudeY = leftFingerMovedBy.y  / Screen.height;
				
			}
			else if (leftFinger.phase == TouchPhase.Stationary)
			{
				leftFingerLastPos	= leftFingerPos;
				leftFingerPos		= leftFinger.position;
				slideMagnitudeX = 0f;
				slideMagnitudeY = 0f;
			}
			// Done with event
			else if (leftFinger.phase == TouchPhase.Canceled || leftFinger.phase == TouchPhase.Ended)
			{
				swipe = false;
				slideMagnitudeX = 0f;
				slideMagnitudeY = 0f;
			}
		
			Vector3 pos;
			// Scrolling right/left
			pos = transform.localPosition;
			pos.x += slideMagnitudeX * speed;
			pos.y += slideMagnitudeY * speed;
			
			pos.x = Mathf.Clamp(pos.x, maxX, minX);
			pos.y = Mathf.Clamp(pos.y, minY, maxY);
			transform.localPosition = pos;
		}
	}
}
