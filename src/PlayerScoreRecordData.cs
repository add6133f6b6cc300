/*
 * Serializable plain data for one leaderboard entry, with a PhotoChanged event that fires only
 * through SetPhoto, not when Photo is assigned directly.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerScoreRecordData
{
	[SerializeField]
	private string _name;

	[SerializeField]
	private string _id;

	[SerializeField]
	private int _score;

	private Sprite _photo;

	[SerializeField]
	private int _poradi;

	public int picUrl;

	public string Name
	{
		get
		{
			return this._name;
		}
		set
		{
			this._name = value;
		}
	}

	public string Id
	{
		get
		{
			return this._id;
		}
		set
		{
			this._id = value;
		}
	}

	public int Score
	{
		get
		{
			return this._score;
		}
		set
		{
			this._score = value;
		}
	}

	public Sprite Photo
	{
		get
		{
			return this._photo;
		}
		set
		{
			this._photo = value;
		}
	}

	public int Poradi
	{
		get
		{
			return this._poradi;
		}
		set
		{
			this._poradi = value;
		}
	}

	public event Action<PlayerScoreRecordData, Sprite> PhotoChanged;

	public PlayerScoreRecordData()
	{
	}

	public void SetPhoto(Sprite photo)
	{
		this.Photo = photo;
		if (this.PhotoChanged != null)
		{
			// Passes the record itself so one handler can serve many records.
			this.PhotoChanged(this, photo);
		}
	}

	public void UnregisterEvent()
	{
		// Drops every subscriber, not just the caller's handler.
		this.PhotoChanged = null;
	}
}
