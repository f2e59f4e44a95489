/*
 * Switches between an overhead and a first-person camera through on-screen buttons, and in
 * first-person mode adds a Fire button that calls the assigned Bullet. currentCamera is 0 for
 * overhead and 1 for first-person, Start begins overhead, and no buttons are drawn while
 * btnTexture is unset.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {


	public Camera firstPersonCamera;
	public Camera overheadCamera;
	public int currentCamera = 0;
	public Texture btnTexture;
	public Bullet bulletManager;

	void OnGUI()
	{
		if (!btnTexture)
		{
			Debug.LogError("Please assign a texture on the inspector");
			return;
		}

		if (currentCamera == 1)
		{
			if(GUI.Button(new Rect(10,10,100,50),"News View")) {
				Debug.Log("Clicked the button with an image");
				currentCamera = 0;
				ShowOverheadView();
			}

			if(GUI.Button(new Rect (800,500,100,50),"Fire")) {
				Debug.Log ("Clicked the button with text");
				bulletManager.Fire();
			}
		}

		// This check runs after the block above, so a click that sets currentCamera to 0 also
		// draws the Canon View button in the same pass.
		if (currentCamera == 0)
		{
			if (GUI.Button(new Rect (10,10,100,50),"Canon View")) {
				Debug.Log ("Clicked the button with text");
				currentCamera = 1;
				ShowFirstPersonView();
			}
		}
	}

	// Use this for initialization
	void Start () {
		ShowOverheadView();
	}

	public void ShowOverheadView()
	{
		firstPersonCamera.enabled = false;
		overheadCamera.enabled = true;
	}

	public void ShowFirstPersonView()
	{
		firstPersonCamera.enabled = true;
		overheadCamera.enabled = false;
	}
}
