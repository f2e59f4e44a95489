using UnityEngine;

public class City : MonoBehaviour {

    public Material weakpointMaterial;
    public ParticleSystem explodeEffect;

    // Use this for initialization
    void Start() {

    }

    public void damage(string desc)
    {
        Debug.Log("the city took damage");
        explodeEffect.gameObject.active = true;
        // Unparenting keeps the effect playing even if the city object is later disabled.
        explodeEffect.transform.parent = null;
        explodeEffect.Play();
    }

    // Update is called once per frame
    void Update() {

    }
}
