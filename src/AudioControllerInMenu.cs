/*
 * Runs the menu music switch: a toggle restored from the "isMusic" preference pauses or resumes
 * all audio through AudioListener.pause every frame and saves its state, and left clicks play a
 * click sound only while it is on.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioControllerInMenu : MonoBehaviour
{
   	AudioSource audioS;
	public Toggle tg;
	bool falg2;

	public AudioSource soudtrackInMenu;
	
	public AudioSource menuClick;
	
	bool flag = true;
	
	public void Start()
	{
		
	
		soudtrackInMenu.Play();
		soudtrackInMenu = GetComponent<AudioSource>();
		
		soudtrackInMenu.loop = true;
		
		

		
		// A missing key reads as 0, so on first run the toggle starts off.
		int value = PlayerPrefs.GetInt("isMusic");
		if (value == 1)
		{
			tg.isOn = true;
		}

		if (value == 0)
		{
			tg.isOn = false;
		}

		
		
		
		
	}
	
	
	void Update () {
		

		if(tg.isOn)
		{
			
				AudioListener.pause = false;
			
			{
				
				PlayerPrefs.SetInt("isMusic", 1);
			}
		}
		else
		{
			
			AudioListener.pause = true;
			
			{
				
			PlayerPrefs.SetInt("isMusic", 0);
			}
		}
		
		if(Input.GetMouseButtonDown(0) && tg.isOn == true)
		{
			menuClick.Play();
		}
        }
}
