/*
 * Five fixed difficulty levels, each giving the percentage of grid cells a path piece fills with
 * blocks, bonuses, ghosts, puppies and bones. Current picks a level from the static Counter. Each
 * PathPiece raises Counter by one, and PathGenerator resets it when its first piece starts.
 */
using UnityEngine;

public class Difficulty 
{
	public int diff;

	private static Difficulty[] difficulties = new Difficulty[]
	{
		new Difficulty(poradi: 1, blockPerc: 30, bonusPerc: 2, ghostPerc: 1.5f, puppyPerc: 1, bonePerc: 3),
		new Difficulty(poradi: 2, blockPerc: 35, bonusPerc: 2, ghostPerc: 2.5f, puppyPerc: 1.5f, bonePerc: 4),
		new Difficulty(poradi: 3, blockPerc: 40, bonusPerc: 2, ghostPerc: 3, puppyPerc: 2, bonePerc: 6),
		new Difficulty(poradi: 4, blockPerc: 50, bonusPerc: 2, ghostPerc: 3.5f, puppyPerc: 3, bonePerc: 8),
		new Difficulty(poradi: 5, blockPerc: 60, bonusPerc: 2, ghostPerc: 4.5f, puppyPerc: 4, bonePerc: 10),
	};

	public static Difficulty Current
	{
		get
		{
			// Three pieces per level, capped at the last: Counter 7 gives 7/3 = 2, the third
			// level, and any Counter of 12 or more stays on the fifth.
			return difficulties[Mathf.Min((Counter / 3), difficulties.Length - 1)];
		}
	}

	public static int Counter = 0;

	private float blockPercentage;
	private float bonusPercentage;
	private float ghostPercentage;
	private float puppyPercentage;
	private float bonePercentage;

	public Difficulty(int poradi, float blockPerc, float bonusPerc, float ghostPerc, float puppyPerc, float bonePerc)
	{
		diff = poradi;
		blockPercentage = blockPerc;
		bonusPercentage = bonusPerc;
		ghostPercentage = ghostPerc;
		puppyPercentage = puppyPerc;
		bonePercentage = bonePerc;
	}

	public int GetBlockCountByPerc(int totalCount)
	{
		return GetByVal(blockPercentage, totalCount);
	}

	public int GetBonusCountByPerc(int totalCount)
	{
		return GetByVal(bonusPercentage, totalCount);
	}

	public int GetGhostCountByPerc(int totalCount)
	{
		return GetByVal(ghostPercentage, totalCount);
	}

	public int GetPuppyCountByPerc(int totalCount)
	{
		return GetByVal(puppyPercentage, totalCount);
	}

	public int GetBoneCountByPerc(int totalCount)
	{
		return GetByVal(bonePercentage, totalCount);
	}

	private int GetByVal(float perc, int total)
	{		
		// A percent of total, truncated: 30% of 240 cells gives 72, and 1% of 160 gives 1.6,
		// truncated to 1.
		return (int)((perc * 0.01f) * total);
	}
}
