/*
 * Loads three stats per hero from saved preferences and shows them on that hero's sliders, scaled
 * by one shared factor.
 */
using UnityEngine;
using UnityEngine.UI;

public class bars_script : MonoBehaviour 
{
    public Slider[] barsHeroOne;
	public Slider[] barsHeroTwo;
	public Slider[] barsHeroThree;
    /// <summary>
    /// The stats are passed in strength, agility, intelligence order, so slider arrays must follow
    /// that order.
    /// </summary>
    public void getValue()
    {
        float StrHeroOne = PlayerPrefs.GetFloat("StrHeroOne");
        float AglHeroOne = PlayerPrefs.GetFloat("AglHeroOne");
        float IntHeroOne = PlayerPrefs.GetFloat("IntHeroOne");
        float[] calculationHeroOne = { StrHeroOne, AglHeroOne, IntHeroOne };
        calculate(barsHeroOne, calculationHeroOne);

		float StrHeroTwo = PlayerPrefs.GetFloat("StrHeroTwo");
        float AglHeroTwo = PlayerPrefs.GetFloat("AglHeroTwo");
        float IntHeroTwo = PlayerPrefs.GetFloat("IntHeroTwo");
        float[] calculationHeroTwo = { StrHeroTwo, AglHeroTwo, IntHeroTwo };
        calculate(barsHeroTwo, calculationHeroTwo);

		float StrHeroThree = PlayerPrefs.GetFloat("StrHeroThree");
        float AglHeroThree= PlayerPrefs.GetFloat("AglHeroThree");
        float IntHeroThree = PlayerPrefs.GetFloat("IntHeroThree");
        float[] calculationHeroThree = { StrHeroThree, AglHeroThree, IntHeroThree };
        calculate(barsHeroThree, calculationHeroThree);
    }
    /// <summary>
    /// Needs at least three sliders and three values, because the loop index runs 0 to 2.
    /// </summary>
    private void calculate(Slider[] bar, float[] value)
    {
        for(int i=0; i < 3; i++)
        {
            // Missing keys read as 0, so unset or non-positive stats leave the slider untouched.
            if(value[i] > 0)
            {
                // Dividing by 0.33 then 51 equals dividing by 16.83, so 16.83 becomes 1.0.
                bar[i].value = value[i]/0.33f/51f;
            }
        }
    }
}
