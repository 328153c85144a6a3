/*
 * Reports the stored best score to a Google Play Games leaderboard when the component is enabled
 * and the user is signed in. On Clicked, it signs the user in if needed and then opens that
 * leaderboard, unless closeDb.isDb is set.
 */
using UnityEngine;
using System;
using GooglePlayGames;

public class ShowLeaderBoard : MonoBehaviour
{
	private int temp1;
	private int bestScore;
	private int temp3;

	string leaderboardId = "YOUR_LEADERBOARD_ID";
	
	void OnEnable()
	{
		bestScore = PlayerPrefs.GetInt("BestScore");


		GooglePlayGames.PlayGamesPlatform.Activate();
		if(Social.localUser.authenticated)
		{
			Social.ReportScore(bestScore, leaderboardId, (bool success)=>
			                               {
				return;
			});
		}
	}

	private static Action<bool> tx;
	public void Clicked()
	{
		if(!closeDb.isDb)
		{
			PlayGamesPlatform.Activate();
			
			if(!Social.localUser.authenticated)
			{
				// The leaderboard opens only when sign-in succeeds.
				Social.localUser.Authenticate ((bool success) =>
				{
					if (success) 
					{
						((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(leaderboardId);
					}
					return;
				});
			}
			else
			{
				((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(leaderboardId);
			}
		}
	}
}
