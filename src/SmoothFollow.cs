using UnityEngine;

/// <summary>
/// Keeps the camera a set distance behind the target along its yaw, eases yaw and height, and
/// always faces the target.
/// </summary>
public class SmoothFollow : MonoBehaviour {
		[SerializeField]
		public Transform target;

        [SerializeField]
        float rotationDamping;

        [SerializeField]
        float heightDamping;

        [SerializeField]
        float distance = 10.0f;

        [SerializeField]
        float height = 5.0f;

		// Use this for initialization
		void Start () {}
		
		void LateUpdate () {
            // With no target the camera stays where it is.
            if (!target)
                return;

            // Calculate the current rotation angles
            var wantedRotationAngle = target.eulerAngles.y;
            var wantedHeight = target.position.y + height;

            var currentRotationAngle = transform.eulerAngles.y;
            var currentHeight = transform.position.y;

            // Damp the rotation around the y-axis
            currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
            
            // Damp the height
            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

            // Convert the angle into a rotation
            var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
    
            // Set the position of the camera on the x-z plane to:
            // distance meters behind the target
            transform.position = target.position;
            // Only the damped yaw rotates the offset, so the target's pitch and roll do not move
            // the camera.
            transform.position -= currentRotation * (Vector3.forward * distance);
    
            // Set the height of the camera
            transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
    
            // Always look at the target
            transform.LookAt(target);
		
		}
}
