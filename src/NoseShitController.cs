/*
 * Counts SetPlateTool calls on the shared GameController and switches to state 0 on exactly the
 * second call. It also hides roboClaw and shows bloodObj on request.
 */
using UnityEngine;

public class NoseShitController : MonoBehaviour {
    public GameController controller;
	public GameObject roboClaw;
	public GameObject bloodObj;

	public void SetPlateTool(){
		controller.NumbActiveNose++;
		if (controller.NumbActiveNose == 2) {
			controller.SetState (0);
		}
	}

	public void HideClaw(){
		roboClaw.SetActive (false);
	}

	public void ShowBlood(){
		bloodObj.SetActive (true);
	}
}
