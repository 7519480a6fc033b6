/*
 * A Player-tagged collider entering this pickup trigger pins its grandparent vehicle to the
 * trigger's pose, disables its controller, freezes its Rigidbody, hides this mesh and sets three
 * people walking along their splines. Five seconds later, enableControls frees the vehicle and
 * activates droppoint and dropstation while deactivating pickpoint. A Civilian-tagged collider
 * entering deactivates all three people.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SWS;

public class PickpointScript3 : MonoBehaviour {

    public GameObject pickpoint;
    public GameObject droppoint;
    public GameObject dropstation;
    public GameObject person1;
    public GameObject person2;
    public GameObject person3;
    public Animator p1;
    public Animator p2;
    public Animator p3;


    void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Player")) {
            other.transform.parent.parent.position = transform.position;
            other.transform.parent.parent.rotation = transform.rotation;
            other.transform.parent.parent.GetComponent<RCC_CarControllerV3>().canControl = false;
            other.transform.parent.parent.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            transform.GetComponent<MeshRenderer>().enabled = false;
            person1.transform.GetComponent<splineMove>().enabled = true;
            person2.transform.GetComponent<splineMove>().enabled = true;
            // Each person needs a splineMove component on its GameObject, and the matching
            // Animator gets stand cleared and walk set below.
            person3.transform.GetComponent<splineMove>().enabled = true;

            p1.SetBool("stand", false);
            p2.SetBool("stand", false);
            p3.SetBool("stand", false);

            p1.SetBool("walk", true);
            p2.SetBool("walk", true);
            p3.SetBool("walk", true);

            StartCoroutine(enableControls(other));
        }
        if (other.CompareTag("Civilian")) {
            print("Detected");
            person1.SetActive(false);
            person2.SetActive(false);
            person3.SetActive(false);
        }
    }


    IEnumerator enableControls(Collider other) {
        yield return new WaitForSeconds(5);

        // Control returns only after the five-second wait, and setting None removes every
        // constraint, including any set on the vehicle before entry.
        other.transform.parent.parent.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        other.transform.parent.parent.GetComponent<RCC_CarControllerV3>().canControl = true;
        pickpoint.SetActive(false);
        droppoint.SetActive(true);
        dropstation.SetActive(true);
    }
}
