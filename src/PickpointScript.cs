/*
 * A Player-tagged collider entering this trigger pins its grandparent vehicle to the trigger's
 * pose, takes away control, starts two people walking along their splines and switches to
 * tempCamera. Five seconds later, enableControls gives control back, removes the minimap item and
 * swaps the pickup objects for the drop-off ones. A Civilian-tagged collider entering instead
 * deactivates both people.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SWS;

public class PickpointScript : MonoBehaviour {

    public GameObject pickpoint;
    public GameObject droppoint;
    public GameObject dropstation;
    public GameObject person1;
    public GameObject person2;
    public GameObject tempCamera;
    public Animator p1;
    public Animator p2;


    void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Player")) {
            // The pose is written before the Rigidbody is frozen, so the vehicle stays on the
            // pickup spot until enableControls clears the constraints.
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
            tempCamera.SetActive(true);

            StartCoroutine(enableControls(other));
        }
        if (other.CompareTag("Civilian")) {
            print("Detected");
            person1.SetActive(false);
            person2.SetActive(false);

        }
    }


    IEnumerator enableControls(Collider other) {
        yield return new WaitForSeconds(5);
        // The Collider captured at entry is reused here, so the vehicle it leads to must still
        // exist five seconds later.
        transform.GetComponent<bl_MiniMapItem>().DestroyItem(true);
        other.transform.parent.parent.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        other.transform.parent.parent.GetComponent<RCC_CarControllerV3>().canControl = true;
        pickpoint.SetActive(false);
        droppoint.SetActive(true);
        tempCamera.SetActive(false);
        dropstation.SetActive(true);
    }
}
