/*
 * Checks connectivity on a button press by requesting a fixed URL, then logs "Connected" or
 * "NotConnected". ICPlayNow waits for the request while ICDefaultPlayNow acts as a 90-second
 * watchdog, and whichever finishes first stops the other.
 */
using UnityEngine;
using System.Collections;

public class Test : MonoBehaviour {

	WWW wwwPlayNow;

	void OnGUI(){

		if(GUI.Button(new Rect(10,10,200,100),"Chack")){
			StartCoroutine("ICPlayNow");
		}
	}

    IEnumerator ICPlayNow()
    {
        wwwPlayNow = new WWW("http://google.com");
        // Both coroutines are started by name, which is what lets StopCoroutine(string) stop them.
        StartCoroutine("ICDefaultPlayNow");
        yield return wwwPlayNow;
        string err = wwwPlayNow.error;
        Debug.Log("WWW\t" + wwwPlayNow.isDone + "\terror\t" + err);
        if(wwwPlayNow.isDone == false || err != null)
        {
            StopCoroutine("ICDefaultPlayNow");
			Debug.LogError ("NotConnected");
        }
        else
        {
            StopCoroutine("ICDefaultPlayNow");
			Debug.Log ("Connected");
        }
    }

    IEnumerator ICDefaultPlayNow()
    {
        yield return new WaitForSeconds(90);
        string err = wwwPlayNow.error;
        Debug.Log("WWW 2\t" + wwwPlayNow.isDone + "\terror 2\t" + err);
		Debug.LogError ("NotConnected");
        StopCoroutine("ICPlayNow");
    }
}
