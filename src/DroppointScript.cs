/*
 * When the player's vehicle enters this trigger, it is snapped to the trigger's pose and frozen.
 * One second later two people begin walking, and three seconds after that the level completes. The
 * vehicle root is the collider's grandparent, which must carry a Rigidbody and an
 * RCC_CarControllerV3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SWS;

public class DroppointScript : MonoBehaviour {

    public GameObject droppoint;
    public GameObject person1;
    public GameObject person2;
    public GameObject droppoint_p;
    public Animator p1;
    public Animator p2;

    void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Player")) {
            droppoint.GetComponent<MeshRenderer>().enabled = false;
            other.transform.parent.parent.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            other.transform.parent.parent.GetComponent<RCC_CarControllerV3>().canControl = true;
            // With every Rigidbody axis frozen just above, the pose written here stays put while
            // the drop plays out.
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

        p1.SetBool("stand", false);
        p1.SetBool("walk", true);

        p2.SetBool("stand", false);
        p2.SetBool("walk", true);

        yield return new WaitForSeconds(3f);
        GameManager.Instance.LevelComplete();
    }
}
