/*
 * Turns a collision with an object tagged with one of tagsOfDamagingObjects into damage on the
 * linked MonsterController. The colliding object is destroyed, and this weak point stays active so
 * it can be hit again.
 */
using UnityEngine;

public class WeakPoint : MonoBehaviour {

    public MonsterController effectedTarget;
    public string[] tagsOfDamagingObjects = {"bullet"};
    public string weakpointName = "weakpointDefaultName";
    
	void Start () {
	
	}

    //tells us when a weak point is hit
    void OnCollisionEnter(Collision col)
    {
        foreach(string descriptor in tagsOfDamagingObjects)
        {
            if (descriptor.Equals(col.gameObject.tag))
            {
                Destroy(col.gameObject);
                effectedTarget.damage(weakpointName);
            }
        }
    }
}
