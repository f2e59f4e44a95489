/*
 * Spawns copies of a template rigidbody when Jump is pressed or Fire is called, launches each
 * along this object's forward axis, and destroys each once it is older than bulletLifeTime
 * seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class Bullet : MonoBehaviour {

	public Rigidbody bulletModel;
	public float bulletSpeed = 10.0f;
	public float bulletLifeTime = 5;
	float[] birthday = new float[0];
	private List<Rigidbody> bulletManager = new List<Rigidbody>();

	// Use this for initialization
	void Start () {}

	internal void Fire()
	{
		Rigidbody clone = Instantiate(bulletModel, transform.position, transform.rotation);
		clone.gameObject.active = true;
		// The spawn time is kept as the clone's name, and Update parses it back to get the clone's
		// age.
		clone.gameObject.name = Time.fixedTime.ToString();
		bulletManager.Add(clone);
		clone.velocity = transform.forward * bulletSpeed;
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetButtonDown("Jump")) {
			Fire();
		}

		// A copy of the list is iterated so that entries can be removed inside the loop.
		foreach(Rigidbody bullet in bulletManager.ToArray())
		{
			if (bullet != null && Time.fixedTime - float.Parse(bullet.gameObject.name) > bulletLifeTime)
			{
				bulletManager.Remove(bullet);
				bullet.gameObject.active = false;
				Destroy(bullet.gameObject);
			}
			else
			{
				if (bullet == null)
				{
					bulletManager.Remove(bullet);
				}
			}
		}


	}
}
