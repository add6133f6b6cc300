/*
 * Builds the path one prefab at a time. Each GenerateNew picks a random summer or winter prefab,
 * parents it here and places it at the stored connection point. It then moves that point to the
 * new piece's "Connection" child, which every prefab must have. The season is drawn once per Awake
 * and exposed statically, and Puddle reads it.
 */
using UnityEngine;

public class PathGenerator : MonoBehaviour 
{
	[SerializeField]
	private Vector3 currentConnection = new Vector3(-1.85f, -0.1f, 0);

	public GameObject[] SummerPrefabs;
	public GameObject[] WinterPrefabs;

	public static bool first = true;
	private static bool winter;

	public BoneEffectChange boneEffectChange;
	public RunAudioManager runAudioManager;
	public bool OnlyOne;
	public bool IsItWinter;

	public static bool IsWinter
	{
		get
		{
			return winter;
		}
	}

	private void Awake()
	{
		// The integer range excludes 2, so winter and summer each have a 1 in 2 chance.
		winter = Random.Range(0, 2) == 0;
	}

	private void Start()
	{
		if (first)
		{
			// first stays true until the opening PathPiece starts, so only that start resets the
			// difficulty.
			Difficulty.Counter = 0;
		}
		GenerateNew();
	}

	public void GenerateNew()
	{
		bool genWinter = winter;
		if (OnlyOne)
		{
			genWinter = IsItWinter;
		}
		winter = genWinter;
		boneEffectChange.SetWinter(winter);
		runAudioManager.ReloadSources();
		GameObject[] prefabs = genWinter ? WinterPrefabs : SummerPrefabs;
		GameObject newPathPiece = Instantiate(prefabs[Random.Range(0, prefabs.Length)]);
		newPathPiece.transform.SetParent(transform);
		newPathPiece.transform.position = currentConnection;
		currentConnection = newPathPiece.transform.Find("Connection").position;
	}

	private void OnDestroy()
	{
		// Set back so the next generator's Start resets the difficulty counter again.
		first = true;
	}
}
