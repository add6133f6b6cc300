/*
 * Shows a distance to beat. It shows the higher of the current run and the saved "TopDistance"
 * best until a leaderboard list is loaded. After that it shows the next record's photo and score
 * instead. Photo callbacks on the records repaint the target once its picture arrives.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class FacebookTarget : MonoBehaviour
{
	[SerializeField]
	private PlayerScore _playerScore;

	private int myBestScore;

	private List<PlayerScoreRecordData> records;

	private PlayerScoreRecordData _currentTarget;

	private int currentTargetIndex;

	[SerializeField]
	private Image _photo;

	[SerializeField]
	private Text _distance;

	[SerializeField]
	private Sprite _defaultAvatar;

	private bool ImTheBest;

	private bool downloadedData;

	private void Start()
	{
		this.myBestScore = PlayerPrefs.GetInt("TopDistance", 0);
		if (this._playerScore == null)
		{
			Debug.LogError("PlayerScore is not set!");
			// Disabling stops Update, which would otherwise dereference the missing PlayerScore
			// every frame.
			base.enabled = false;
		}
		else
		{
			this.SetMyHighest();
		}
	}

	private void OnCleanLeaderboardLoaded(List<PlayerScoreRecordData> list)
	{
		int rank = 0;
		// Ranks are assigned from the end: for four entries, indices 3, 2 and 1 get ranks 1, 2 and
		// 3, and index 0 keeps the Poradi it arrived with.
		for (int i = list.Count - 1; i > 0; i--)
		{
			list[i].Poradi = ++rank;
		}
		this.records = list.OrderBy(x => x.Poradi).ToList();
		this.records.ForEach(delegate(PlayerScoreRecordData x)
		{
			x.PhotoChanged += this.Reimage;
		});
		this.GetNextPlayerFromFriends();
		if (this.ImTheBest)
		{
			// With no record left ahead, downloadedData stays false, so Update keeps showing the
			// player's own best.
			return;
		}
		this.SetPlayer();
		this.downloadedData = true;
	}

	private void Reimage(PlayerScoreRecordData obj, Sprite photo)
	{
		// Clears every PhotoChanged handler on that record, so each record repaints at most once.
		obj.UnregisterEvent();
		if (this._currentTarget == obj)
		{
			this.SetPlayer();
		}
		print("Načetl se obrázek pro " + obj.Name);
	}

	/// <summary>
	/// Rewrites the distance text every frame until a friend's score to beat is shown.
	/// </summary>
	private void Update()
	{
		if (!this.downloadedData)
			this.SetMyHighest();
	}

	private void SetMyHighest()
	{
		this._distance.text = ((this._playerScore.Distance > this.myBestScore) ? this._playerScore.Distance : this.myBestScore).ToString("F0") + " m";
	}

	private void SetPlayer()
	{
		this._photo.sprite = this._currentTarget.Photo != null ? this._currentTarget.Photo : this._defaultAvatar;
		this._distance.text = this._currentTarget.Score + " m";
	}

	private void GetNextPlayerFromFriends()
	{
		if (this.currentTargetIndex < this.records.Count - 1)
		{
			this.currentTargetIndex++;
			this._currentTarget = this.records[this.currentTargetIndex];
			return;
		}
		this.ImTheBest = true;
	}

	private void OnDestroy()
	{
	}
}
