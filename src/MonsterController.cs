/*
 * Drives a monster that moves along its local -x axis and loses one health point per damage call,
 * flashing the weak point material red for a quarter second. Inside the band from attackPoint.x to
 * attackDist beyond it, the monster sinks to submergeDepth and then has spawnHomies fire every
 * five seconds. Past that band it rises back to its starting height.
 */
using UnityEngine;
using System.Collections;

public class MonsterController : MonoBehaviour {

    public Material weakpointMaterial;
	public Transform attackPoint;
	public ParticleSystem explodeEffect;
	public ParticleSystem dieEffect;
	/// <summary>
	/// die runs only once health goes below zero, so with 100 the monster dies on the 101st hit,
	/// since 100 hits leave it at 0.
	/// </summary>
	public int health = 100;
	public float speed = 0.1f;
	public float attackDist = 10;
	private bool specialAttacking;
	private float originalY = 0;
	private bool reachedDepth = false;
	public float submergeDepth = 5;
	public SpawnHomies spawnHomies;
	//spawning
	private bool spawning = false;
    void Start () {
        weakpointMaterial.color = Color.black;
		originalY = transform.position.y;
	}

	public void damage(string details)
	{
		health -= 1;
		if (health < 0)
		{
			die("oh noes i ded");
			// The dead monster can't run the flash, so its weak point is left black.
			weakpointMaterial.color = Color.black;
			return;
		}
        weakpointMaterial.color = Color.red;
        StartCoroutine(flash());
	}

    //flashing a color countdown
    IEnumerator flash()
    {
        yield return new WaitForSeconds(.25f);
        weakpointMaterial.color = Color.black;
    }

	IEnumerator spawn()
	{
		while (spawning)
		{
			spawnHomies.Fire();
			yield return new WaitForSeconds(5);
		}
	}

	public void die(string details)
	{
		dieEffect.gameObject.active = true;
		explodeEffect.gameObject.active = true;
		
		// Unparenting keeps the effects active and playing after the monster's own GameObject is
		// deactivated below.
		dieEffect.transform.parent = null;
		explodeEffect.transform.parent = null;
		
		dieEffect.Play();
		explodeEffect.Play();
		gameObject.active = false;
	}

	// Update is called once per frame
	void Update () {
	
		Vector3 pos = gameObject.transform.position;

		float sineVal = Mathf.Cos(Mathf.Rad2Deg * pos.x * .01f* Time.deltaTime);

		gameObject.transform.Translate(new Vector3(-speed*Time.deltaTime, 0, 0));

		if (transform.position.x < attackPoint.position.x)
		{
			specialAttacking = true;
			if (transform.position.x < attackPoint.position.x - attackDist)
			{
				specialAttacking = false;
			}

			if (specialAttacking == false)
			{
				if (transform.position.y < originalY)
				{
					gameObject.transform.Translate(new Vector3(0, 3*speed*Time.deltaTime, 0));
				}
				else
				{
					if (spawning == true)
					{
						// Clearing spawning ends the spawn loop once its current five-second wait
						// is over.
						spawning = false;
						StopCoroutine(spawn());
					}
				}
			}
			else
			{
				if (transform.position.y > submergeDepth)
				{
					gameObject.transform.Translate(new Vector3(0, 3*-speed*Time.deltaTime, 0));
				}
				else if (reachedDepth == false)
				{
					// reachedDepth is never reset, so the spawn loop is started at most once.
					reachedDepth = true;
					spawning = true;
					StartCoroutine(spawn());
				}
			}
		}
	}
}
