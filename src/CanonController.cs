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

		// The arrow keys rotate only while their axis reads 0, so a key that is also bound to the
		// axis doesn't turn twice.
		if (rightLeft != 0)
		{
			rotHor.Rotate(new Vector3(0, rightLeft * scrollSpeed * Time.deltaTime, 0f));
		}

		if (upDown != 0)
		{
			// Pitch turns around the local Z axis of rotVert, not X.
			rotVert.Rotate(new Vector3(0f, 0, upDown * scrollSpeed * Time.deltaTime));
		}
			
		if (rightLeft == 0 && Input.GetKey("right"))
			rotHor.Rotate(new Vector3(0, scrollSpeed * Time.deltaTime, 0f));
		if (rightLeft == 0 && Input.GetKey("left"))
			rotHor.Rotate(new Vector3(0, -1 * scrollSpeed * Time.deltaTime, 0f));
		if (upDown == 0 && Input.GetKey("up"))
			rotVert.Rotate(new Vector3(0f, 0, scrollSpeed * Time.deltaTime));
		if (upDown == 0 && Input.GetKey("down"))
			rotVert.Rotate(new Vector3(0f, 0, -1 * scrollSpeed * Time.deltaTime));

		// The zoom steps once per key press by scrollSpeed degrees, within the 1 to 179 degrees
		// that a camera's field of view allows.
		if (Input.GetKeyDown("w")) 
			canonCam.fieldOfView = Mathf.Clamp(canonCam.fieldOfView - scrollSpeed, 1, 179);
		if (Input.GetKeyDown("s")) 
			canonCam.fieldOfView = Mathf.Clamp(canonCam.fieldOfView + scrollSpeed, 1, 179);
	}
}
