using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the friend distance to beat, falling back to the player's best or current distance.
/// </summary>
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
			base.enabled = false;
		}
		else
		{
			this.SetMyHighest();
		}
	}

	private void OnCleanLeaderboardLoaded(List<PlayerScoreRecordData> list)
	{
		int i = 0;
		int num = list.Count - 1;
		// Assigns ranks from the end of the list; index 0 is never ranked and keeps its default 0,
		// so it sorts first.
		while (num > 0)
		{
			int num2 = i + 1;
			num2 = (list[num].Poradi = num2);
			num--;
			i = num2;
		}
		this.records = list;
		this.records = (from x in this.records
		orderby x.Poradi
		select x).ToList<PlayerScoreRecordData>();
		this.records.ForEach(delegate(PlayerScoreRecordData x)
		{
			// Each record triggers Reimage once, and Reimage then drops the handler.
			x.PhotoChanged += this.Reimage;
		});
		this.GetNextPlayerFromFriends();
		// With no next friend the target stays unset and downloadedData stays false.
		if (this.ImTheBest)
		{
			return;
		}
		this.SetPlayer();
		this.downloadedData = true;
	}

	private void Reimage(PlayerScoreRecordData obj, Sprite photo)
	{
		obj.UnregisterEvent();
		if (this._currentTarget == obj)
		{
			this.SetPlayer();
		}
		MonoBehaviour.print("Načetl se obrázek pro " + obj.Name);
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
		// Shows the larger of the live run and the saved best, whole metres.
		this._distance.text = ((this._playerScore.Distance > this.myBestScore) ? this._playerScore.Distance : this.myBestScore).ToString("F0") + " m";
	}

	private void SetPlayer()
	{
		Image photo = this._photo;
		Sprite photo2 = this._currentTarget.Photo;
		Sprite sprite;
		if ((sprite = photo2) == null)
		{
			sprite = this._defaultAvatar;
		}
		photo.sprite = sprite;
		this._distance.text = this._currentTarget.Score + " m";
	}

	private void GetNextPlayerFromFriends()
	{
		// Index starts at 0 and is increased first, so the first target is records[1].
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
