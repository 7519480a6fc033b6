/*
 * A Player-tagged collider entering this trigger pins its grandparent vehicle to the trigger's
 * pose, disables control, freezes its Rigidbody, hides this mesh and starts two people walking
 * along their splines. enableControls waits five seconds before restoring control and activating
 * droppoint and dropstation in place of pickpoint. A Civilian-tagged collider deactivates both
 * people.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SWS;

public class PickpointScript2 : MonoBehaviour {

    public GameObject pickpoint;
    public GameObject droppoint;
    public GameObject dropstation;
    public GameObject person1;
    public GameObject person2;
    public Animator p1;
    public Animator p2;


    void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Player")) {
            other.transform.parent.parent.position = transform.position;
            other.transform.parent.parent.rotation = transform.rotation;
            other.transform.parent.parent.GetComponent<RCC_CarControllerV3>().canControl = false;
            other.transform.parent.parent.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            transform.GetComponent<MeshRenderer>().enabled = false;
            person1.transform.GetComponent<splineMove>().enabled = true;
            person2.transform.GetComponent<splineMove>().enabled = true;
            p1.SetBool("stand", false);
            p2.SetBool("stand", false);

            p1.SetBool("walk", true);
            p2.SetBool("walk", true);

            StartCoroutine(enableControls(other));
        }
        // A collider has a single tag, so one tagged Player never reaches this branch.
        if (other.CompareTag("Civilian")) {
            print("Detected");
            person1.SetActive(false);
            person2.SetActive(false);

        }
    }


    IEnumerator enableControls(Collider other) {
        yield return new WaitForSeconds(5);
        // Setting the constraints to None clears every freeze applied at entry.
        other.transform.parent.parent.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        other.transform.parent.parent.GetComponent<RCC_CarControllerV3>().canControl = true;
        pickpoint.SetActive(false);
        droppoint.SetActive(true);
        dropstation.SetActive(true);
    }
}
