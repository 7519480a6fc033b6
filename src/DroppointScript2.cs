/*
 * A Player-tagged collider entering this trigger hides the droppoint mesh, snaps the collider's
 * grandparent vehicle onto this trigger's position and rotation with all Rigidbody axes frozen,
 * and starts startdp_anim. That coroutine shows droppoint_p and starts person1 and person2 on
 * their splines one second later, then calls LevelComplete after three more seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SWS;

public class DroppointScript2 : MonoBehaviour {

    public GameObject droppoint;
    public GameObject person1;
    public GameObject person2;
    public GameObject person3;
    public GameObject droppoint_p;
    public Animator p1;
    public Animator p2;
    public Animator p3;


    void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Player")) {
            droppoint.GetComponent<MeshRenderer>().enabled = false;
            other.transform.parent.parent.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            other.transform.parent.parent.GetComponent<RCC_CarControllerV3>().canControl = true;
            other.transform.parent.parent.rotation = transform.rotation;
            other.transform.parent.parent.position = transform.position;
            StartCoroutine(startdp_anim());
        }
    }

    IEnumerator startdp_anim() {

        yield return new WaitForSeconds(1f);
        droppoint_p.SetActive(true);
        person1.GetComponent<splineMove>().enabled = true;
        person2.GetComponent<splineMove>().enabled = true;

        // Each person's Animator gets stand cleared and walk set, matching the spline movement
        // enabled just above.
        p1.SetBool("stand", false);
        p1.SetBool("walk", true);

        p2.SetBool("stand", false);
        p2.SetBool("walk", true);

        yield return new WaitForSeconds(3f);
        GameManager.Instance.LevelComplete();
    }
}
