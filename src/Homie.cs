/*
 * Moves this object straight toward a target at speed units per second. If no target is assigned,
 * Start takes one tagged globalTarget, and if none is found the object stays still. A collision
 * with an object tagged bullet destroys both objects.
 */
using UnityEngine;

public class Homie : MonoBehaviour {


	public Transform target;
	public float speed = 2.0f;
	// Use this for initialization
	void Start () {
		if (target == null)
		{
			GameObject[] globalTargets = GameObject.FindGameObjectsWithTag("globalTarget");
			if (globalTargets.Length > 0)
			{
				target = globalTargets[0].transform;
			}
		}
	}

	
    void OnCollisionEnter(Collision col)
    {
        string descriptor = "bullet";
		if (descriptor.Equals(col.gameObject.tag))
		{
			Destroy(col.gameObject);
			gameObject.active = false;
			Destroy(gameObject);
		}
    }

	// Update is called once per frame
	void Update () {
		if (target != null)
		{
			// Move towards the target
			transform.position = Vector3.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
		}
	}
}
