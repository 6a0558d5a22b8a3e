/*
 * Tracks the pointer while it is pressed and turns kills into combo scores. Update samples the
 * pointer into a three-point window and ends the combo when the stroke turns too sharply or moves
 * too little. Releasing the button or a long gap between kills also ends it. Kills feed the static
 * combo through AddToCombo, and StartNewCombo pays it out and restarts tracking.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class ComboHandler : MonoBehaviour {
	List<Vector2> lastPointerPositions;
	float timeSinceLastTouchTracked;
	float distanceSinceLastTouchTracked;

	public static float timeSinceLastKill = 0;
	static int combo;

	public float angleTolerance = 30;
	public float minimumVelocityTolerance = 2;
	public float timeSinceLastKillTolerance = 0.75f;
	public float trackPointInterval = 0.5f;
	public float trackPointDistanceInterval = 10;

	void Start() {
		lastPointerPositions = new List<Vector2>();
		timeSinceLastTouchTracked = 0;
		distanceSinceLastTouchTracked = 0;
		timeSinceLastKill = 0;
	}
	void Update () {

		if (Input.GetMouseButton(0) || Input.touchCount > 0) {
			// This is the distance from the latest sample, not the accumulated path length; with
			// no samples yet it is measured from the origin.
			distanceSinceLastTouchTracked = Vector2.Distance(GetSwordPosition(), GetLastTrackedPoint());
			timeSinceLastTouchTracked += Time.deltaTime;

			timeSinceLastKill += Time.deltaTime;

			if (distanceSinceLastTouchTracked > trackPointDistanceInterval || timeSinceLastTouchTracked > trackPointInterval) {
				TrackPoint();

				if (lastPointerPositions.Count >= 3) {
					float angle1 = AngleToX(lastPointerPositions[0], lastPointerPositions[1]);
					float angle2 = AngleToX(lastPointerPositions[1], lastPointerPositions[2]);

					float distance = Vector2.Distance(lastPointerPositions[0], lastPointerPositions[2]);

					float angleDifference = angle1 - angle2;
					// Wraps the turn into -180..180: angles of 170 and -170 give 340, which
					// becomes -20 and stays within the default 30 degree tolerance.
					angleDifference += (angleDifference > 180 ? -360 : (angleDifference < -180 ? 360 : 0));

					if (Mathf.Abs(angleDifference) > angleTolerance || distance < minimumVelocityTolerance) {
						StartNewCombo();
					}
				}
			}
		}

		// Only AddToCombo resets this timer, so once it is exceeded a new combo starts every frame
		// until the next kill. After the first payout the combo is zero and adds nothing.
		if (timeSinceLastKill > timeSinceLastKillTolerance) {
			StartNewCombo ();
		}

		if (Input.GetMouseButtonUp(0)) {
			StartNewCombo();
		}
	}

	float AngleToX(Vector2 pointOne, Vector2 pointTwo) {
		float deltaY = pointTwo.y - pointOne.y;
		float deltaX = pointTwo.x - pointOne.x;
		
		return Mathf.Atan2(deltaY, deltaX) * Mathf.Rad2Deg;
	}

	void StartNewCombo() {
		// Combos above one pay double: 3 gives 6, 1 gives 1, and 0 gives 0.
		if (combo > 1) {
			PlayerController.AddScore (combo*2);
		} else {
			PlayerController.AddScore (combo);
		}

		timeSinceLastTouchTracked = 0;
		distanceSinceLastTouchTracked = 0;
		combo = 0;
		lastPointerPositions.Clear();
		TrackPoint();
	}
	
	public static Vector2 GetSwordPosition() {
		if (Input.GetMouseButton(0)) {
			return Input.mousePosition;
		} else if (Input.touchCount > 0) {
			return Input.GetTouch(0).position;
		}
		
		return Vector2.zero;
	}
	
	void TrackPoint() {
		if (lastPointerPositions.Count == 3) {
			lastPointerPositions.RemoveAt(0);
		}

		lastPointerPositions.Add(GetSwordPosition());
		
		timeSinceLastTouchTracked = 0;
		distanceSinceLastTouchTracked = 0;
	}
	
	Vector2 GetLastTrackedPoint() {
		if (lastPointerPositions.Count == 0) {
			return Vector2.zero;
		}
		
		return lastPointerPositions.Last();
	}

	public static int AddToCombo(int scoreValue) {
		combo += scoreValue;
		UserInterface.ShowCombo(combo);
		timeSinceLastKill = 0;
		return combo;
	}
}
