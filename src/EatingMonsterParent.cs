using UnityEngine;

/// <summary>
/// Script of the end tile: the monster eats the ball once it has reached home, and isMonsterEat lets
/// GamContollerUI complete the level.
/// </summary>
public class EatingMonsterParent : MonoBehaviour
{
	public static bool isMonsterEat;

	void Start()
	{
		isMonsterEat = false;
	}

	void Update()
	{
		if (GamContollerUI.isballReachedHome && !isMonsterEat)
		{
			isMonsterEat = true;
			GameObject ball = GameObject.FindGameObjectWithTag("Ball");
			if (ball)
			{
				ball.SetActive(false);
			}
		}
	}
}
