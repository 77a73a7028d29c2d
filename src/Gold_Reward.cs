/*
 * Each time this object is enabled, it computes the rewards earned since the previous enable from
 * global_value: distance climbed, a speed bonus and treasure. It saves the totals, adds distance
 * and speed to the saved gold, shows the figures and sends a Death analytics event. It then stores
 * the current height and jump time as the new baseline, so the next enable counts only later
 * progress.
 */
using UnityEngine;
using Soomla;
using Soomla.Profile;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class Gold_Reward : MonoBehaviour {

	// values of rewards
	int reward_distance;
	int reward_speed;
	int reward_treasure;
	int reward_summary;

	public Text txt_summ;

	float heightBuyout;
	float jumpTimeBeforeBuyout;
	int collectedTreasureBeforeBuyout;

	public Text totalSumTXT;
	
	float k;
	void OnEnable()
	{//when lets make a pause (crash etc.)


		string lang =PlayerPrefs.GetString ("isLanguage");
		// reward is the climbed height as a percentage of the current level's span. Example: level
		// beginnings 100 and 300 with 120 climbed give 60, so k = 2.5. A negative value leaves k
		// unchanged.
		float reward =  (global_value.height-global_value.starting_position) / (global_value.levelBeginings[global_value.currentHeightlevel+1]-global_value.levelBeginings[global_value.currentHeightlevel])*100;
		if (reward>=0&&reward<=25){
			k=1;
		}
		if (reward>25&&reward<=50){
			k=1.75f;
		}
		if (reward>50&&reward<=75){
			k=2.5f;
		}
		if (reward>75){
			k=3;
		}
		PlayerPrefs.SetInt("currentTraveledCostHeight", (int)((global_value.height-global_value.starting_position)*k));



		// calculate distance (height)
		float tmp = (515+19.690f*global_value.strength)/100f;
		float hgt = global_value.height - global_value.starting_position - heightBuyout;
		float cost = hgt / tmp;  // speed
		reward_distance = (int)(global_value.height) 
						- (int)(global_value.starting_position) 
						- (int)(heightBuyout);



		// speed = cost / jump time * height
		float time = global_value.jumpTime - jumpTimeBeforeBuyout; // time
		// A negative cost is replaced by 1 before the speed formula.
		if (cost<0){
			cost=1;}
		float reward_speedbefore = cost / time *hgt;

		// The speed bonus is taken only between 3 and 3000. Zero time gives an infinite or NaN
		// value, which fails this test and leaves reward_speed at 0.
		if (reward_speedbefore > 3 && reward_speedbefore < 3000) {
			reward_speed = System.Convert.ToInt32(reward_speedbefore);
		}
		if (reward_speed <= 0)
			reward_speed = 0;




		reward_summary = reward_distance + reward_speed 
						+ (global_value.collected_treasure) - collectedTreasureBeforeBuyout;
		PlayerPrefs.SetInt ("rewardSummary", reward_summary);

		int current = PlayerPrefs.GetInt("gold");

		// Treasure is left out here because treasure_AI adds it to the saved gold at pickup.
		int newReward = current + reward_distance+reward_speed;
		// A sum of zero or less is not saved.
		if (newReward > 0)
			PlayerPrefs.SetInt ("gold", newReward);
		
		// dysplay values
		txt_summ.text = reward_distance+ "\n"+ 
						reward_speed+ "\n"+ 
						(global_value.collected_treasure - collectedTreasureBeforeBuyout)+ "";


		// Any other language value leaves the total text unchanged.
		if (lang=="Russian"){
			totalSumTXT.text="Всего: "+reward_summary;
		}
		if (lang=="notRussian"){
			totalSumTXT.text="Total: "+reward_summary;
		}
		//Analytics death
		string eventName_ = "Death";
		Dictionary<string, object> eventParameters_ = new Dictionary<string, object> ();
		
		eventParameters_.Add("Level", global_value.currentHeightlevel);
		eventParameters_.Add("Jump time", global_value.jumpTime - jumpTimeBeforeBuyout);
		eventParameters_.Add("Traveled height", global_value.height - global_value.starting_position - heightBuyout);
		eventParameters_.Add("Collected treasure", global_value.collected_treasure - collectedTreasureBeforeBuyout);
		eventParameters_.Add("Reward summary", reward_summary);
		
		
		Analytics.CustomEvent (eventName_, eventParameters_);
		
		// turn values on natural
		reward_distance = 0;
		reward_speed = 0;
		reward_summary = 0;
		global_value.collected_treasure = 0;

		// collected_treasure was just zeroed, so the treasure baseline becomes 0.
		heightBuyout = global_value.height - global_value.starting_position;
		jumpTimeBeforeBuyout = global_value.jumpTime;
		collectedTreasureBeforeBuyout = global_value.collected_treasure;
	}

}
