/*
 * Turns touches, the Return key and the Jump button into tap channels 0, 1 and 2. UpdateTap must
 * run once per frame before any query, because each call advances the states: 2 is pressed this
 * frame, 3 is held, 4 is released this frame, and 0 is idle. Nothing advances while Time.timeScale
 * is 0.
 */
using UnityEngine;
	
public class Tap {
	
	public float tapDelay = 0.05f;
	private int leftTouchId = -1;
	private int rightTouchId = -1;

	private int tapLeftType;
	private int tapRightType;
	private int tapMidType;
	private float tapTime;
	
	public void UpdateTap ()
	{
	
		if(Time.timeScale > 0)
		{
			Rect leftRect = new Rect(0,0,Screen.width/2,Screen.height);
			
			// A default Touch has phase Began but tapCount 0, so the press tests also require
			// tapCount above 0; a held side with no matching finger reads tapCount 0 and is
			// released.
			Touch leftTouch = new Touch();
			Touch rightTouch = new Touch();
			
			if(Input.touchCount == 0)
			{
				leftTouchId = -1;
				rightTouchId = -1;
			}
			
			foreach(Touch touch in Input.touches)
			{
				if(touch.phase == TouchPhase.Began && GUIUtility.hotControl == 0)
				{
					// A touch that begins outside the left-half leftRect becomes leftTouchId
					// (channel 0, with Return), and one inside it becomes rightTouchId (channel 1,
					// with Jump).
					if(!leftRect.Contains(touch.position) && touch.fingerId != rightTouchId)
					{
						leftTouchId = touch.fingerId;
					}
					else if(touch.fingerId != leftTouchId)
					{
						rightTouchId = touch.fingerId;
					}
				}
				
				if(touch.fingerId == leftTouchId)
				{
					leftTouch = touch;
				}
				
				if(touch.fingerId == rightTouchId)
				{	
					rightTouch = touch;
				}
			}
			
			if(( leftTouch.phase == TouchPhase.Began && leftTouch.tapCount > 0 ) || Input.GetKeyDown(KeyCode.Return))
			{
				tapLeftType = 2;
				// Only the first side to press opens the both-sides window: tapTime becomes now
				// plus tapDelay, 0.05 s.
				if(tapRightType == 0)
					tapTime = Time.time + tapDelay;
				
			}
			else if(tapLeftType == 4)
			{
				tapLeftType = 0;
			}
			else if(tapLeftType == 2)
			{
				tapLeftType = 3;
			}
			else if(tapLeftType == 1 && tapTime < Time.time)
			{
				tapLeftType = 2;
			}
			else if(tapLeftType > 1)
			{
				if(leftTouch.tapCount == 0 && !Input.GetKey(KeyCode.Return))
				{
					tapLeftType = 4;
					leftTouchId = -1;
				}
				else if(leftTouch.phase == TouchPhase.Ended || leftTouch.phase == TouchPhase.Canceled || Input.GetKeyUp(KeyCode.Return))
				{
					tapLeftType = 4;
					leftTouchId = -1;
				}
			}
			
			if(( rightTouch.phase == TouchPhase.Began && rightTouch.tapCount > 0 ) || Input.GetButtonDown("Jump"))
			{
				tapRightType = 2;
				if(tapLeftType == 0)
					tapTime = Time.time + tapDelay;
			}
			else if(tapRightType == 4)
			{
				tapRightType = 0;
			}
			else if(tapRightType == 2)
			{
				tapRightType = 3;
			}
			else if(tapRightType == 1 && tapTime < Time.time)
			{
				tapRightType = 2;
			}			
			else if(tapRightType > 1)
			{
				if(rightTouch.tapCount == 0 && !Input.GetButton("Jump"))
				{
					tapRightType = 4;
					rightTouchId = -1;
				}
				else if(rightTouch.phase == TouchPhase.Ended || rightTouch.phase == TouchPhase.Canceled || Input.GetButtonUp("Jump"))
				{
					tapRightType = 4;
					rightTouchId = -1;
				}
			}		
				
			if(tapMidType == 2)
			{
				tapMidType = 0;
			}
			else if(tapMidType == 1)
			{
				tapMidType = 2;
			}
			else if(tapLeftType >= 1 && tapRightType >= 1 && tapTime > Time.time)
			{
				tapLeftType = 0;
				tapRightType = 0;
				tapMidType = 1;
			}
		}
	}
	
	public bool GetTapDown(int type){
		
		bool returnValue = false;
		
		switch(type){
		
			case 0:
				if(tapLeftType == 2)
					returnValue = true;
			break;
			
			case 1:
				if(tapRightType == 2)
					returnValue = true;
			break;
			
			case 2:
				if(tapMidType == 1)
					returnValue = true;
			break;
		
		}
		
		return returnValue;
	}
	
	
	/// <summary>
	/// Also true on the release update, since 4 is at least 2.
	/// </summary>
	public bool GetTap(int type){
		
		bool returnValue = false;
		
		switch(type){
		
			case 0:
				if(tapLeftType >= 2)
					returnValue = true;
			break;
			
			case 1:
				if(tapRightType >= 2)
					returnValue = true;
			break;		
		
		}
		
		return returnValue;
	}
		
	public bool GetTapUp(int type){
		
		bool returnValue = false;
		
		switch(type){
		
			case 0:
				if(tapLeftType == 4)
					returnValue = true;
			break;
			
			case 1:
				if(tapRightType == 4)
					returnValue = true;
			break;		
		
		}
		
		return returnValue;
	}
	
	
}
