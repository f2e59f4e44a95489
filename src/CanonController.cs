using UnityEngine;

public class CanonController : MonoBehaviour {

	public Camera canonCam;
	public Transform rotHor;
	public Transform rotVert;
	public int scrollSpeed = 40;

	// Use this for initialization
	void Start () {
		if (rotHor == null) {
			Debug.Log("rotHor is not assigned for Canon Controller!");
		}

		if (rotVert == null) {
			Debug.Log("rotVert is not assigned for Canon Controller!");
		}
	}
	
	// Update is called once per frame
	void Update () {
		float rightLeft = Input.GetAxis("Horizontal");
		float upDown = Input.GetAxis("Vertical");

		// Axis input and arrow keys both rotate, so holding an arrow key that is also bound to the
		// axis turns at up to double speed.
		if (rightLeft != 0)
		{
			rotHor.Rotate(new Vector3(0, rightLeft * scrollSpeed * Time.deltaTime, 0f));
		}

		if (upDown != 0)
		{
			// Pitch turns around the local Z axis of rotVert, not X.
			rotVert.Rotate(new Vector3(0f, 0, upDown * scrollSpeed * Time.deltaTime));
		}
			
		if (Input.GetKey("right"))
			rotHor.Rotate(new Vector3(0, scrollSpeed * Time.deltaTime, 0f));
		if (Input.GetKey("left"))
			rotHor.Rotate(new Vector3(0, -1 * scrollSpeed * Time.deltaTime, 0f));
		if (Input.GetKey("up"))
			rotVert.Rotate(new Vector3(0f, 0, scrollSpeed * Time.deltaTime));
		if (Input.GetKey("down"))
			rotVert.Rotate(new Vector3(0f, 0, -1 * scrollSpeed * Time.deltaTime));

		// The zoom steps once per key press by scrollSpeed degrees, with no clamp on the field of
		// view.
		if (Input.GetKeyDown("w")) 
			canonCam.fieldOfView -= scrollSpeed;
		if (Input.GetKeyDown("s")) 
			canonCam.fieldOfView += scrollSpeed;
	}
}
