/*
 * Counts down from a given number of seconds, updating a fill image and a whole-second label each
 * frame. It sends onTimeUp to theControl once, when time runs out or a penalty uses it up. Pause
 * and resume shift the deadline.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerControl : MonoBehaviour {

	private float endTime, pauseTime, totalTime;
	public GameObject theControl;
	public Image tScale;
	public bool counting;
	public Text txtCount;
	
	public void StartCountDown(float limit){
		totalTime = limit;
		endTime = Time.time + totalTime;
		if (tScale) {
			tScale.fillAmount = 1.0f;
		}
		if (txtCount) {
			txtCount.text = ((int)totalTime).ToString();
		}
		counting = true;
	}
	void Update () {
		if (counting) {
			if (endTime > Time.time) {
				if (tScale) {
					tScale.fillAmount = (endTime - Time.time) / totalTime;
				}
				if (txtCount) {
					// Rounds up for display; for example, 4.3 seconds left shows 5.
					int theCount = (int)(endTime - Time.time) + 1;
					txtCount.text = theCount.ToString();
				}
			} else {
				counting = false;
				theControl.SendMessage ("onTimeUp");
			}
		}
	}
	public void onPause(){
		counting = false;
		pauseTime = Time.time;
	}
	public void onResume(){
		// Moves the deadline later by the paused span; for example, pausing at 10 and resuming at
		// 13 adds 3 seconds.
		endTime = endTime + Time.time - pauseTime;
		if (tScale) {
			tScale.fillAmount = (endTime - Time.time) / totalTime;
		}
		if (txtCount) {
			int theCount = (int)(endTime - Time.time) + 1;
			txtCount.text = theCount.ToString();
		}
		counting = true;
	}
	public void penaltyTime(float amout){
		float comCheck = endTime - Time.time;
		if (comCheck <= amout) {
			counting = false;
			theControl.SendMessage ("onTimeUp");
		} else {
			endTime -= amout;
		}
	}
}
