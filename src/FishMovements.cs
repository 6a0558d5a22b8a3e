/*
 * Wanders an object around where it spawned. It picks a target up to maxDist away at the spawn
 * height, then moves toward it at one unit per second of game time while turning to face it. A new
 * target is drawn once the object is within 0.1 units.
 */
using UnityEngine;

public class FishMovements : MonoBehaviour {
  public Vector3 startingPoint;
  public float maxDist;
  public Vector3 rndShift;

  void Start() {
    startingPoint = transform.position;
    rndShift = startingPoint + maxDist * Random.insideUnitSphere;
    // Dropping y keeps every target level with the start.
    rndShift.y = startingPoint.y;
  }

  void Update() {
    if (Vector3.Distance(transform.position, rndShift) > 0.1f) {
      transform.position = Vector3.MoveTowards(transform.position, rndShift, Time.deltaTime);
      Quaternion targetRotation = Quaternion.LookRotation(rndShift - transform.position);
      transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime);
    } else {
      rndShift = startingPoint + maxDist * Random.insideUnitSphere;
      rndShift.y = startingPoint.y;
    }
  }

  void OnCollisionEnter(Collision collision) {
    Debug.Log("Collision");
    foreach (ContactPoint contact in collision.contacts) {
      // Target lies maxDist from the start along the contact normal; the last contact wins.
      rndShift = startingPoint + maxDist * contact.normal;
      rndShift.y = startingPoint.y;
    }
  }
}
