/*
 * Ends the level when an object tagged Player enters this trigger. The trigger hides the marker
 * mesh, snaps the entering object to its pose and hides the controls object. One second later it
 * activates Person1 and starts it walking, and after three more seconds it calls LevelComplete.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SWS;

public class Level06_droppoint : MonoBehaviour
{

	public GameObject controls;
	public GameObject droppoint;
	public GameObject Person1;

	public Animator p1;


	
	
	private void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag ("Player"))
		{
			droppoint.GetComponent<MeshRenderer>().enabled = false;

			// Here the entering object itself is moved, not an ancestor two levels up.
			other.transform.rotation = transform.rotation;
			other.transform.position = transform.position;


            controls.SetActive(false);
            StartCoroutine(RunAnimations());


        }
	}


    IEnumerator RunAnimations()
    {
        yield return new WaitForSeconds(1f);
        Person1.SetActive(true);
        Person1.GetComponent<splineMove>().enabled = true;
       
        p1.SetBool("stand", false);
        p1.SetBool("walk", true);

        yield return new WaitForSeconds(3f);


        GameManager.Instance.LevelComplete();
    }
}
