/*
 * At scene start, a coroutine waits three seconds and then prints Called to the console; nothing
 * else happens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour {
    // Use this for initialization
    void Start() {
        StartCoroutine(LoadingCircle());
    }

    IEnumerator LoadingCircle() {

        yield return new WaitForSeconds(3);
        print("Called");

    }
}
