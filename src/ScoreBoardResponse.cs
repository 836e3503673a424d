using System;
using System.Collections.Generic;
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.game;

// Answers GUIManager's four scoreboard calls: keeps the player's score id, hands the scores to the
// leaderboard, and saves a first score for a player who has none.
public class ScoreBoardResponse : App42CallBack
{
	public void OnSuccess(object response)
	{
		string me = FBHandler.Instance.fbUserName+"@"+FBHandler.Instance.fbUserId;
		List<string> names = new List<string>();
		List<string> scores = new List<string>();
		foreach(Score score in ((Game)response).GetScoreList())
		{
			if(score.GetUserName() == me)
			{
				PlayerPrefs.SetString("ScoreId",score.GetScoreId());
				PlayerPrefs.SetInt("isIdStored",1);
			}
			names.Add(score.GetUserName());
			scores.Add(""+score.GetValue());
		}
		GUIManager.Instance.ShowLeaderBoard(names,scores);
	}

	public void OnException(Exception ex)
	{
		if(ex is App42NotFoundException)
			GUIManager.Instance.SaveLeaderBoardScore();
		else
			Debug.Log("ScoreBoard\t"+ex);
	}
}
