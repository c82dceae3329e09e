using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Turns the arrow keys and touch swipes into four actions, checked once a frame by CheckSwipes.
/// </summary>
public class InputController
{
	[Serializable]
	public class GestureSettings
	{
		// Shortest swipe, in screen pixels along its longer axis, that counts as a move.
		public float minSwipeDistance = 50f;
	}

	private GestureSettings settings;

	public InputController(GestureSettings settings)
	{
		// The engine fills a serialized settings field with defaults; a missing one does the same.
		this.settings = settings ?? new GestureSettings();
	}

	/// <summary>
	/// Runs as a coroutine for the owner's lifetime. A swipe is a touch that began at one point and
	/// ended at another in a later frame; its longer axis picks the action (x > 0 right, x < 0
	/// left, y > 0 up, y < 0 down).
	/// </summary>
	public IEnumerator CheckSwipes(Action left, Action right, Action up, Action down)
	{
		bool isTouching = false;
		Vector2 touchStart = Vector2.zero;

		while (true)
		{
			if (Input.GetKeyDown(KeyCode.LeftArrow))
			{
				left();
			}
			else if (Input.GetKeyDown(KeyCode.RightArrow))
			{
				right();
			}
			else if (Input.GetKeyDown(KeyCode.UpArrow))
			{
				up();
			}
			else if (Input.GetKeyDown(KeyCode.DownArrow))
			{
				down();
			}

			// Only the first finger is followed.
			if (Input.touchCount > 0)
			{
				Touch touch = Input.GetTouch(0);
				if (touch.phase == TouchPhase.Began)
				{
					isTouching = true;
					touchStart = touch.position;
				}
				else if (touch.phase == TouchPhase.Canceled)
				{
					isTouching = false;
				}
				else if (touch.phase == TouchPhase.Ended && isTouching)
				{
					isTouching = false;
					Vector2 delta = touch.position - touchStart;

					if (Math.Abs(delta.x) >= Math.Abs(delta.y))
					{
						if (Math.Abs(delta.x) >= settings.minSwipeDistance)
						{
							if (delta.x > 0)
							{
								right();
							}
							else
							{
								left();
							}
						}
					}
					else if (Math.Abs(delta.y) >= settings.minSwipeDistance)
					{
						if (delta.y > 0)
						{
							up();
						}
						else
						{
							down();
						}
					}
				}
			}

			yield return null;
		}
	}
}
