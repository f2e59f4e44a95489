/*
 * When an object tagged with one of tagsOfCityDamagingObjects collides, it is destroyed, this weak
 * point is deactivated, and the linked City gets weakpointName and plays its explosion.
 */
using UnityEngine;

public class CityWeakPoint : MonoBehaviour {

    public City effectedTarget;
    public string[] tagsOfCityDamagingObjects = {"damage"};
    public string weakpointName = "weakpointDefaultName";

	void Start () {
	
	}

    //tells us when a weak point is hit
    void OnCollisionEnter(Collision col)
    {
        foreach (string descriptor in tagsOfCityDamagingObjects)
        {
            if (descriptor.Equals(col.gameObject.tag))
            {
                Debug.Log("City weakpoint detected a hit " + col.gameObject.tag);
                Destroy(col.gameObject);
                gameObject.active = false;
                effectedTarget.damage(weakpointName);
            }
        }
    }
	
	
}
