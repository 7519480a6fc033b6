/*
 * Handles a passenger pickup. When a Player-tagged collider enters, the vehicle is snapped to this
 * trigger, its control is turned off and it is frozen, the marker mesh is hidden and both
 * passengers start walking. Five seconds later the vehicle is released and the pickup point is
 * swapped for the drop point and drop station. A Civilian-tagged collider deactivates both
 * passengers instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SWS;

public class PickpointScript4 : MonoBehaviour
{
    public GameObject pickpoint;
    public GameObject droppoint;
    public GameObject dropstation;
    public GameObject person1;
    public GameObject person2;

    public Animator p1;
    public Animator p2;

    private void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Player")) {

            // The pose goes to the transform two levels above the collider, which carries the
            // Rigidbody and car controller.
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

        

        if (other.CompareTag("Civilian"))
        {
            print("Detected");
            person1.SetActive(false);
            person2.SetActive(false);

        }


    }


    /// <summary>
    /// The collider is passed in so the same vehicle can be found after the wait. Constraints are
    /// reset to None, not to whatever they were before the freeze.
    /// </summary>
    IEnumerator enableControls(Collider other) {
        yield return new WaitForSeconds(5f);
        other.transform.parent.parent.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        other.transform.parent.parent.GetComponent<RCC_CarControllerV3>().canControl = true;
        pickpoint.SetActive(false);
        droppoint.SetActive(true);
        dropstation.SetActive(true);
        
    }
}
