/*
 * Once fightTime sets a duration, Update drains the slider linearly from 1 toward 0 over that many
 * seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class finalFightTimer : MonoBehaviour
{
	public Slider slider;


	float time;
	bool isFight;
	float currentTime;

	// Use this for initialization
	void Start ()
	{
		slider.value = 1;
		currentTime = 0;
	}

	void Update ()
	{
		if (isFight) {
			if (currentTime < time) {
				currentTime += Time.deltaTime;
				// Example: time 10, currentTime 2.5 gives a slider value of 0.75.
				slider.value = 1 - (currentTime) / (time);
				if (slider.value == 0.1f) {
					isFight = false;
				}
			}
		}
	}

	public void fightTime (float timeFight)
	{
		isFight = true;
		time = timeFight;
	}
}
