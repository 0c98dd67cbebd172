/*
 * Splash start that plays the attached audio after 1.5 seconds and loads gamescene after 5
 * seconds.
 */
using UnityEngine;

public class intro : MonoBehaviour {

	void Start () 
    {
        GetComponent<AudioSource>().PlayDelayed(1.5f);
        Invoke("NextScene", 5);
	}
	
	void Update () {
	}
    void NextScene()
    {
        Application.LoadLevel("gamescene");
    }
}
