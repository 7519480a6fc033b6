/*
 * Ends a delivery level when an object tagged Player enters this trigger. The trigger hides its
 * marker mesh and snaps and freezes the vehicle at its own pose. A coroutine then waits one
 * second, reveals droppoint_p and starts all three passengers walking along their splines and
 * animators, and three seconds later reports completion to GameManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SWS;

public class DroppointScript5 : MonoBehaviour
{
    public GameObject droppoint;
    public GameObject person1;
    public GameObject person2;
    public GameObject person3;
    public GameObject droppoint_p;

    public Animator p1;
    public Animator p2;
    public Animator p3;


    private void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Player")) {
            droppoint.GetComponent<MeshRenderer>().enabled = false;

            // The Rigidbody and car controller sit on the transform two levels above the entering
            // collider, so that ancestor is the one frozen and moved.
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
        person3.GetComponent<splineMove>().enabled = true;
        p1.SetBool("stand", false);
        p1.SetBool("walk", true);
        p2.SetBool("stand", false);
        p2.SetBool("walk", true);
        p3.SetBool("stand", false);
        p3.SetBool("walk", true);

        // Completion fires four seconds after entry, which leaves the passengers three seconds of
        // walking.
        yield return new WaitForSeconds(3f);


        GameManager.Instance.LevelComplete();


    }




}
