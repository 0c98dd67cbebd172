using UnityEngine;
using AlmeVik;

public class TouchParticle : MonoBehaviour {

    public GameObject particle;

	void Awake () {
	}
	
	void Start () 
    {
        // Subscribing in Start rather than Awake leaves TouchHandle time to set its instance.
        TouchHandle.instance.getTouchProperty += ParticleFire;
	}
	
    void ParticleFire(Vector3 pos, bool isTouchSomething)
    {
        // Spawns the effect only for touches that hit no collider.
        if (isTouchSomething == false)
        {
            transform.position = pos;
            Instantiate(particle, pos, Quaternion.identity);
        }
    }
}
