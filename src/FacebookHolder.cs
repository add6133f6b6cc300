/*
 * Singleton derived from GameSingleton that keeps a social login and score API with empty bodies:
 * IsLogged is always false, the upload, invite, download and login calls do nothing, and no member
 * raises its events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FacebookHolder : GameSingleton<FacebookHolder>
{
	private PlayerScoreRecord me;

	public List<PlayerScoreRecord> Records = new List<PlayerScoreRecord>();

	public bool IsLogged
	{
		get
		{
			return false;
		}
	}

	public event Action<PlayerScoreRecord> PlayerLoggedIn;

	public event Action ScoreDownloaded;

	public event Action OnInvited;

	public override void Awake()
	{
		base.Awake();
	}

	private void AddMeToRecords()
	{
	}

	public void UploadScore(int score)
	{
	}

	public void Invite()
	{
	}

	public void DownloadScores()
	{
	}

	public void Login()
	{
	}
}
