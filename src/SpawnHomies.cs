/*
 * Works like Bullet but has no input trigger, and each copy it launches gets a Homie component
 * that steers it toward target. Each copy is destroyed after bulletLifeTime seconds, timed from
 * the spawn time stored in its name. MonsterController calls Fire every five seconds while its
 * monster is submerged.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnHomies : MonoBehaviour {

	public Rigidbody bulletModel;
	public Transform target;
	public float bulletSpeed = 10.0f;
	public float bulletLifeTime = 20;
	float[] birthday = new float[0];
	
	private List<Rigidbody> bulletManager = new List<Rigidbody>();
	
	// Use this for initialization
	void Start () {}
	
	internal void Fire()
	{
		Rigidbody clone = Instantiate(bulletModel, transform.position, transform.rotation);
		clone.gameObject.AddComponent<Homie>();
		Debug.Log(target.name);
		// The new Homie has not run Start yet, so once this assignment is made it skips its
		// globalTarget lookup.
		clone.gameObject.GetComponent<Homie>().target = target;
		clone.gameObject.active = true;
		clone.gameObject.name = Time.fixedTime.ToString();
		bulletManager.Add(clone);
		clone.velocity = transform.forward * bulletSpeed;
	}
	
	// Update is called once per frame
	void Update () {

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
