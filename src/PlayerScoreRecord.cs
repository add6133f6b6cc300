/*
 * Represents a leaderboard entry component. It stores its name, id, score, rank and photo in a
 * PlayerScoreRecordData, which it fills from id/name dictionaries or setters. Records order by
 * descending score.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PlayerScoreRecord : MonoBehaviour, IEquatable<PlayerScoreRecord>, IComparable<PlayerScoreRecord>
{
	private PlayerScoreRecordData playerScoreData = new PlayerScoreRecordData();

	[SerializeField]
	private string _name;

	[SerializeField]
	private string _id;

	[SerializeField]
	private int _score;

	private Sprite _photo;

	[SerializeField]
	private int _poradi;

	[HideInInspector]
	public string picUrl;

	public PlayerScoreRecordData PlayerScoreData
	{
		get
		{
			return this.playerScoreData;
		}
		set
		{
			this.playerScoreData = value;
		}
	}

	public string AccessToken
	{
		get;
		set;
	}

	public PlayerScoreRecord()
	{
	}

	public PlayerScoreRecord(Dictionary<string, object> dict, int score)
	{
		// The dictionary must hold "id" and "name" keys; a missing key throws
		// KeyNotFoundException, and a null value throws on ToString.
		this.playerScoreData.Id = dict["id"].ToString();
		this.playerScoreData.Name = dict["name"].ToString();
		this.playerScoreData.Score = score;
	}

	public PlayerScoreRecord(string id)
	{
		this.playerScoreData.Id = id;
	}

	public PlayerScoreRecord(Dictionary<string, object> dict)
	{
		this.playerScoreData.Id = dict["id"].ToString();
		this.playerScoreData.Name = dict["name"].ToString();
	}

	public bool Equals(PlayerScoreRecord other)
	{
		// Defers to the base class equality, so records match by instance rather than by id or
		// score.
		return base.Equals(other);
	}

	public override bool Equals(object other)
	{
		if (other == null)
		{
			return false;
		}
		PlayerScoreRecord playerScoreRecord = other as PlayerScoreRecord;
		// Uses Unity's overloaded ==, so a destroyed record counts as null and compares unequal.
		return !(playerScoreRecord == null) && this.Equals(playerScoreRecord);
	}

	public int CompareTo(PlayerScoreRecord other)
	{
		if (other == null)
		{
			return 1;
		}
		// Negates the score comparison: scores 10 and 5 give 1, negated to -1, so the higher score
		// sorts first.
		return this.playerScoreData.Score.CompareTo(other.PlayerScoreData.Score) * -1;
	}

	public override string ToString()
	{
		return string.Concat(new object[]
		{
			this.playerScoreData.Name,
			"[",
			this.playerScoreData.Id,
			"]: ",
			this.playerScoreData.Score
		});
	}

	public void SetId(string id)
	{
		this.playerScoreData.Id = id;
	}

	public void SetName(string n)
	{
		this.playerScoreData.Name = n;
	}

	public void SetScore(int score)
	{
		this.playerScoreData.Score = score;
	}

	public void SetPoradi(int poradi)
	{
		this.playerScoreData.Poradi = poradi;
	}

	public void SetPhoto(Sprite sprite)
	{
		this.playerScoreData.Photo = sprite;
	}
}
