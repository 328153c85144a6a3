using UnityEngine;

/// <summary>
/// Saved values, one PlayerPrefs key each.
/// </summary>
public class PlayerPreManager
{
	// kept under the key that ShowLeaderBoard reports
	public static int GetBesttarget()
	{
		return PlayerPrefs.GetInt("BestScore");
	}
	public static void Setbesttarget(int value)
	{
		PlayerPrefs.SetInt("BestScore", value);
	}
	public static int GetCurrenttarget()
	{
		return PlayerPrefs.GetInt("CurrentTarget");
	}
	public static void Setcurrenttarget(int value)
	{
		PlayerPrefs.SetInt("CurrentTarget", value);
	}
	public static int GetStarGainValu()
	{
		return PlayerPrefs.GetInt("StarGain");
	}
	public static void SetStarGainValu(int value)
	{
		PlayerPrefs.SetInt("StarGain", value);
	}
	public static int GetNew_Hit()
	{
		return PlayerPrefs.GetInt("Hint");
	}
	public static void SetNew_Hint(int value)
	{
		PlayerPrefs.SetInt("Hint", value);
	}
	// the highest unlocked level, 1 when nothing is saved
	public static int GetLevelNumber_Value()
	{
		return PlayerPrefs.GetInt("LevelNumber", 1);
	}
	public static void SetLevelNumber_Value(int value)
	{
		PlayerPrefs.SetInt("LevelNumber", value);
	}
}
