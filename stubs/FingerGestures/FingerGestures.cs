// Stand-in for FingerGestures (touch gesture library): a component in the scene that raises the
// static gesture events from Input each frame. A tap is a press and release that barely moved; a
// drag is one finger moving; a pinch's delta is the change of the two fingers' distance.
using System;
using System.Collections.Generic;
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
	public delegate void FingerDownEventHandler(int fingerIndex, Vector2 fingerPos);
	public delegate void FingerMoveEventHandler(int fingerIndex, Vector2 fingerPos);
	public delegate void FingerUpEventHandler(int fingerIndex, Vector2 fingerPos, float timeHeldDown);
	public delegate void FingerDragMoveEventHandler(int fingerIndex, Vector2 fingerPos, Vector2 delta);
	public delegate void TapEventHandler(Vector2 fingerPos);
	public delegate void DragBeginEventHandler(Vector2 fingerPos, Vector2 startPos);
	public delegate void DragMoveEventHandler(Vector2 fingerPos, Vector2 delta);
	public delegate void DragEndEventHandler(Vector2 fingerPos);
	public delegate void PinchEventHandler(Vector2 fingerPos1, Vector2 fingerPos2);
	public delegate void PinchMoveEventHandler(Vector2 fingerPos1, Vector2 fingerPos2, float delta);

	public static event FingerDownEventHandler OnFingerDown;
	public static event FingerMoveEventHandler OnFingerMove;
	public static event FingerUpEventHandler OnFingerUp;
	public static event FingerDragMoveEventHandler OnFingerDragMove;
	public static event TapEventHandler OnTap;
	public static event DragBeginEventHandler OnDragBegin;
	public static event DragMoveEventHandler OnDragMove;
	public static event DragEndEventHandler OnDragEnd;
	public static event PinchEventHandler OnPinchBegin;
	public static event PinchMoveEventHandler OnPinchMove;
	public static event PinchEventHandler OnPinchEnd;

	// A finger that moves further than this many pixels is dragging, not tapping.
	const float tapRange = 10;

	List<Vector2> previous = new List<Vector2>();
	Vector2 startPos;
	float downTime;
	bool dragging, pinching, tapping;
	float pinchDistance;

	static FingerGestures()
	{
		// Engine.resetting, the host's reset, drops every subscriber from all eleven events; the
		// library has no such hook, so there handlers stay until they are removed.
		Engine.resetting += () =>
		{
			OnFingerDown = null;
			OnFingerMove = null;
			OnFingerUp = null;
			OnFingerDragMove = null;
			OnTap = null;
			OnDragBegin = null;
			OnDragMove = null;
			OnDragEnd = null;
			OnPinchBegin = null;
			OnPinchMove = null;
			OnPinchEnd = null;
		};
	}

	// Each handler runs on its own, so one that throws doesn't keep the others from the event.
	static void Raise(Delegate handlers, params object[] args)
	{
		if (handlers == null) return;
		foreach (Delegate d in handlers.GetInvocationList())
		{
			try { d.DynamicInvoke(args); }
			catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}
	}

	void Update()
	{
		List<Vector2> now = new List<Vector2>(Input.fingers);
		for (int i = 0; i < Math.Max(now.Count, previous.Count); i++)
		{
			if (i < now.Count && i >= previous.Count) Raise(OnFingerDown, i, now[i]);
			else if (i < now.Count && now[i] != previous[i]) Raise(OnFingerMove, i, now[i]);
			else if (i >= now.Count) Raise(OnFingerUp, i, previous[i], Time.time - downTime);
		}

		if (now.Count == 1 && previous.Count == 0)
		{
			startPos = now[0];
			downTime = Time.time;
			dragging = false;
			tapping = true;
		}
		else if (now.Count == 1 && previous.Count == 1 && !pinching)
		{
			Vector2 delta = now[0] - previous[0];
			if (!dragging && Vector2.Distance(now[0], startPos) > tapRange)
			{
				dragging = true;
				tapping = false;
				Raise(OnDragBegin, now[0], startPos);
			}
			if (dragging && delta != Vector2.zero)
			{
				Raise(OnDragMove, now[0], delta);
				Raise(OnFingerDragMove, 0, now[0], delta);
			}
		}
		else if (now.Count == 0 && previous.Count == 1)
		{
			if (dragging) Raise(OnDragEnd, previous[0]);
			else if (tapping) Raise(OnTap, previous[0]);
			dragging = tapping = false;
		}

		if (now.Count >= 2)
		{
			float distance = Vector2.Distance(now[0], now[1]);
			tapping = false;
			if (!pinching)
			{
				if (dragging) Raise(OnDragEnd, now[0]);
				dragging = false;
				pinching = true;
				Raise(OnPinchBegin, now[0], now[1]);
			}
			else if (distance != pinchDistance) Raise(OnPinchMove, now[0], now[1], distance - pinchDistance);
			pinchDistance = distance;
		}
		else if (pinching)
		{
			pinching = false;
			Raise(OnPinchEnd, previous[0], previous[1]);
		}
		previous = now;
	}
}
