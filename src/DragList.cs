/*
 * Scrolls the object vertically by touch drag, with inertia after release, clamped between
 * originalY and originalY + height - contentHeight. With the fixed sizes from initSize (1024 and
 * 480) and originalY 0, y stays within 0 to 544.
 */
using System;
using UnityEngine;


[Serializable]
public class DragList : MonoBehaviour
{
	public bool isDrag;

	public Vector2 mouseDownPt;

	public int originalY;

	public float spd;

	public int height;

	public int contentHeight;

	public void Start()
	{
		// Must be read before any drag so the clamp bounds are measured from the starting
		// position.
		originalY = (int)transform.position.y;
		this.initSize();
	}

	public void initSize()
	{
		contentHeight = 480;
		height = 1024;
	}

	public bool isTop()
	{
		return this.transform.position.y < originalY;
	}

	public bool isBottom()
	{
		return this.transform.position.y > originalY + height - contentHeight;
	}

	public void Update()
	{
		if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
		{
			isDrag = true;
			Vector2 touchPosition = Input.GetTouch(0).position;
			Vector2 worldPoint = Camera.mainCamera.ScreenToWorldPoint(touchPosition);
			mouseDownPt = worldPoint;
			spd = 0;
		}
		if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
		{
			isDrag = false;
		}
		if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved && isDrag)
		{
			Vector2 touchPosition = Input.GetTouch(0).position;
			Vector2 worldPoint = Camera.mainCamera.ScreenToWorldPoint(touchPosition);
			// Previous minus current point, so a finger moving up 10 world units gives delta.y =
			// -10 and newY rises by 10, following the finger.
			Vector2 delta = mouseDownPt - worldPoint;
			mouseDownPt = worldPoint;
			float newY = this.transform.position.y - delta.y;
			Vector3 movedPosition = this.transform.position;
			movedPosition.y = newY;
			this.transform.position = movedPosition;
			// Clamping runs after the move and before the speed is stored, so one oversized swipe
			// never leaves the object past a bound.
			if (this.isBottom())
			{
				int bottomY = height + originalY - contentHeight;
				Vector3 bottomPosition = this.transform.position;
				bottomPosition.y = bottomY;
				this.transform.position = bottomPosition;
			}
			if (this.isTop())
			{
				int topY = originalY;
				Vector3 topPosition = this.transform.position;
				topPosition.y = topY;
				this.transform.position = topPosition;
			}
			// The last frame's movement becomes the release speed for the glide below.
			spd = delta.y;
		}
		if (!isDrag && !(Mathf.Abs(spd) <= 0.0001f))
		{
			// Speed shrinks by 10% each frame, so a release speed of 10 is down to about 3.5 after
			// 10 frames; gliding stops once it is within 0.0001 of zero.
			spd = spd * 0.9f;
			float glideY = this.transform.position.y - spd;
			Vector3 glidePosition = this.transform.position;
			glidePosition.y = glideY;
			this.transform.position = glidePosition;
			if (this.isBottom())
			{
				// Hitting either bound zeroes the speed so the glide ends at the edge instead of
				// pushing against it.
				spd = 0;
				int bottomY = height + originalY - contentHeight;
				Vector3 bottomPosition = this.transform.position;
				bottomPosition.y = bottomY;
				this.transform.position = bottomPosition;
			}
			if (this.isTop())
			{
				spd = 0;
				int topY = originalY;
				Vector3 topPosition = this.transform.position;
				topPosition.y = topY;
				this.transform.position = topPosition;
			}
		}
	}

	public void Main()
	{
	}
}
