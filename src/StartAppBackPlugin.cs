using UnityEngine;
using StartApp;

public class StartAppBackPlugin : MonoBehaviour {

	void Start () {
        StartAppWrapper.loadAd();
    }
	void Update () {
	    if (Input.GetKeyUp (KeyCode.Escape)) { // if the back button is pressed
            // Quits only when the StartApp wrapper does not handle the back press.
            if (!StartAppWrapper.onBackPressed(gameObject.name)) { // is the ad not displayed
                exit (); // our own function which exits the app
            }                              
        }	
	}
    void exit () {
        Application.Quit();    
    }
}
