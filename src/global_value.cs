/*
 * Static fields shared across scripts for level layout, progress counters, hero stats and UI or
 * fight flags. Values persist between scenes for the life of the process.
 */
using UnityEngine;


public static class global_value
{
	public static float starting_position;
	/// <summary>
	/// Five level start heights; the scripts here read indices 0–3.
	/// </summary>
	public static float[] levelBeginings = { 0f, 500f, 1250f, 2250f, 3500f };
	public static float cloudHeight = 100f;
	public static int collected_treasure = 0;
	public static float height = 0;
	public static int jumps_amount=0;
	public static int currentCharacter;
	public static float jumpTime;
	public static int currentHeightlevel;

    public static float strength;
    public static float agility;
    public static float intelect;

    public static bool highQuality;
    public static bool openUpHeroPanel;
    public static bool isFinalFight;
    public static bool isOpenCreditsPanel;
}
