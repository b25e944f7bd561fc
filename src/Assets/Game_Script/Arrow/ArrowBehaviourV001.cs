/*
 * Handles an arrow's hits. Colliders tagged Enemy or Bullet take damage through ControlDamageV001,
 * Terrain only stops the arrow, and CreateFullCharge adds a particle.
 */
using UnityEngine;

public class ArrowBehaviourV001 : MonoBehaviour {
    public GameObject particleFullCharge;
    public Transform bornEffect;

    protected ControlDamageV001 controlDamage;

    // Use this for initialization
    void Start() {
        controlDamage = GameObject.FindGameObjectWithTag("Director").GetComponent<ControlDamageV001>();
    }

    void OnTriggerEnter(Collider coll) {
        if (coll.tag == "Enemy" || coll.tag == "Bullet") {

            controlDamage.TakeDamage(gameObject, coll.gameObject);

            // Unless ArrowStatV001 marks it immortal, the arrow is destroyed via ArrowViewV001
            // after an Enemy, Bullet or Terrain hit.
            if (!GetComponent<ArrowStatV001>().immortalObject) {
                GetComponent<ArrowViewV001>().DestroyThis();
            }

            if (coll.tag == "Bullet") {
                Debug.Log("Yeah!");
            }
        }
        else if (coll.tag == "Terrain") {
            if (!GetComponent<ArrowStatV001>().immortalObject) {
                GetComponent<ArrowViewV001>().DestroyThis();
            }
        }

        Debug.Log("Coll!");
    }

    public void CreateFullCharge() {
        if (particleFullCharge != null) {
            GameObject fullCharge = Instantiate(particleFullCharge, bornEffect.position, Quaternion.identity) as GameObject;
            // Parented to bornEffect so that it moves with it.
            fullCharge.transform.parent = bornEffect;
        }
    }
}
