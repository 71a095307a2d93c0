/*
 * Counts helicopter collisions with anything not tagged Start or End. On the third one it lights
 * the fire effect matching activeHeli and, three seconds later, asks GamePlayManager to show the
 * fail panel.
 */
using UnityEngine;

public class HeliHealth : MonoBehaviour {

	public GamePlayManager gpm;

	public GameObject fire1,fire2,fire3;

	int count;

	public void OnCollisionEnter(Collision other){
		if (other.gameObject.tag != "Start" && other.gameObject.tag != "End") {
			
			Debug.Log("inside Collision: " + count++);

			// count keeps rising past 3, so only the exact third hit triggers this.
			if (count == 3) {

				switch (GameConstants.activeHeli) {

				case 1:
					fire1.SetActive (true);
					fire2.SetActive (false);
					fire3.SetActive (false);
					break;

				case 2:
					fire1.SetActive (false);
					fire2.SetActive (true);
					fire3.SetActive (false);
					break;

				case 3:
					fire1.SetActive (false);
					fire2.SetActive (false);
					fire3.SetActive (true);
					break;
				default:
					fire1.SetActive (true);
					fire2.SetActive (false);
					fire3.SetActive (false);
					break;
				}

				Invoke ("showFail", 3);
			}
		}
	}

	public void showFail(){
		gpm.showLevelFailPanel (true);
	}
}
