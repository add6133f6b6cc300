/*
 * One path segment. On Start it scatters blocks, bonuses, ghosts, puppies and bones over a grid of
 * cells, with counts taken from the current difficulty, and one second later it merges the block
 * meshes into grouped static meshes. Update tracks the player's progress through the piece. It
 * asks the parent PathGenerator for the next piece at 50% and destroys this one, with its merged
 * meshes, at 150%. The fields arrays, delegates and instantiatedObjects share indices, from 0 for
 * blocks to 4 for bones.
 */
using Assets;
using Assets.Scripts.Controllers;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering;

public class PathPiece : MonoBehaviour 
{
	[SerializeField]
	private int basePartitionsZ = 30;
	[SerializeField]
	private int partitionsX = 8;
	public int SizeOfGroup = 8;

	public Material material;

	private Transform _playerTransform;

	private float length;
	private float percentage;
	private bool generated;
	private int partitionsZ;
	private float xSize;
	private float zSize;

	public GameObject[] Blocks;
	public GameObject[] Bonuses;
	public GameObject[] Ghost;
	public GameObject[] Puppy;
	public GameObject[] Bone;

	private GameObject[][] arrays;
	private List<GameObject>[] instantiatedObjects;
	private readonly List<Mesh> combinedMeshes = new List<Mesh>();
	private System.Func<int, int>[] delegates;

	private bool[,] arr;
	private int total;

	private void Start()
	{
		partitionsZ = basePartitionsZ;
		arrays = new GameObject[][] { Blocks, Bonuses, Ghost, Puppy, Bone };
		instantiatedObjects = new List<GameObject>[] { new List<GameObject>(), new List<GameObject>(), new List<GameObject>(),new List<GameObject>(), new List<GameObject>()};
		// Bound to the level Current returns now, before the Counter++ below, so a piece uses the
		// level for the number of pieces before it.
		delegates = new System.Func<int, int>[] { Difficulty.Current.GetBlockCountByPerc, Difficulty.Current.GetBonusCountByPerc, Difficulty.Current.GetGhostCountByPerc, Difficulty.Current.GetPuppyCountByPerc, Difficulty.Current.GetBoneCountByPerc };
		_playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
		// The z distance from the piece origin to its Connection child; Update also uses it for
		// progress.
		length = transform.Find("Connection").position.z - transform.position.z;
		// The grid spans 20 units of x, so 8 columns make cells 2.5 wide. Cell depth always
		// divides by the base row count, even when fewer rows are used.
		xSize = 20.0f / partitionsX;
		zSize = length / basePartitionsZ;
		// The opening piece uses 10 fewer rows and keeps its Signs_FBX child; later pieces remove
		// that child.
		if (PathGenerator.first)
		{
			PathGenerator.first = false;
			partitionsZ = basePartitionsZ - 10;
		}
		else
		{
			Destroy(transform.Find("Signs_FBX").gameObject);
		}
		Difficulty.Counter++;

		arr = new bool[partitionsX, partitionsZ];
		// 8 × 30 = 240 cells normally, or 8 × 20 = 160 on the opening piece.
		total = partitionsX * partitionsZ;
		CreateObstaclesNonCoroutine();
		Invoke("CombineBlockMeshes", 1.0f);
		if (GeneralDataController.Instance.SettingsEnum == GraphicsSettingsEnum.High)
		{
			Destroy(GetComponentInChildren<ShadowReceiver>());
		}
	}

	private void CombineBlockMeshes()
	{
		CombineMesh(instantiatedObjects[0]);
	}

	private void CombineMesh(List<GameObject> objs)
	{
		for (int i = 0; i < objs.Count; ++i)
		{
			// Destroyed blocks compare equal to null. Removing them and stepping i back keeps the
			// next entry from being skipped.
			if (objs[i] == null)
			{
				objs.RemoveAt(i);
				--i;
				continue;
			}
			MeshFilter mf = objs[i].GetComponentInChildren<MeshFilter>();
			if (mf == null)
			{
				print("It's null! - " + objs[i].name);
			}
		}
		// Sorting by z keeps each merged group to blocks that lie close together along the path.
		List<MeshFilter> meshFilters = objs.Select(x => x.GetComponentInChildren<MeshFilter>()).OrderBy(x => x.GetComponent<Transform>().position.z).ToList();
		int counter = 0;
		// Runs Count / SizeOfGroup + 1 times. For example, 21 filters in groups of 8 give groups
		// of 8, 8 and 5, while 16 filters give 8, 8 and a zero remainder that is skipped.
		for (int j = 0; j < meshFilters.Count / SizeOfGroup + 1; ++j)
		{
			int combineCount = (counter + 1) * SizeOfGroup <= meshFilters.Count ? SizeOfGroup : meshFilters.Count % SizeOfGroup;
			if (combineCount <= 0)
			{
				continue;
			}
			GameObject tempGameObject = new GameObject("GroupOf" + combineCount);
			Transform tempTransform = tempGameObject.transform;
			CombineInstance[] combine = new CombineInstance[combineCount];
			for (int i = 0; i < combine.Length; ++i)
			{
				combine[i].mesh = meshFilters[counter * SizeOfGroup + i].sharedMesh;
				// World matrices bake each block's placement into the vertices, so the merged
				// object keeps its world origin under this piece. The original renderers are
				// turned off so each block isn't drawn twice.
				combine[i].transform = meshFilters[counter * SizeOfGroup + i].transform.localToWorldMatrix;
				meshFilters[counter * SizeOfGroup + i].GetComponent<Renderer>().enabled = false;
			}
			tempGameObject.transform.SetParent(transform, true);
			tempGameObject.isStatic = true;

			MeshFilter filter = tempGameObject.GetComponent<MeshFilter>();
			MeshRenderer renderer = tempGameObject.GetComponent<MeshRenderer>();
			if (filter == null)
			{
				filter = tempGameObject.AddComponent<MeshFilter>();
			}
			if (renderer == null)
			{
				renderer = tempGameObject.AddComponent<MeshRenderer>();
			}

			filter.sharedMesh = new Mesh();
			filter.sharedMesh.CombineMeshes(combine);
			// Meshes made at runtime are kept so DestroyMe can free them.
			combinedMeshes.Add(filter.sharedMesh);

			renderer.sharedMaterial = material;
			renderer.lightProbeUsage = LightProbeUsage.Off;
			renderer.reflectionProbeUsage = ReflectionProbeUsage.Off;
			if (GeneralDataController.Instance.SettingsEnum == GraphicsSettingsEnum.High)
			{
				renderer.shadowCastingMode = ShadowCastingMode.On;
				renderer.receiveShadows = true;
			}
			else
			{
				renderer.shadowCastingMode = ShadowCastingMode.Off;
				renderer.receiveShadows = false;
			}
			renderer.motionVectorGenerationMode = MotionVectorGenerationMode.ForceNoMotion;
			++counter;
		}
	}

	private void Update()
	{
		// Progress as a percentage of length: with length 60 and the player 30 units past the
		// origin, the result is 50.
		percentage = ((_playerTransform.position.z - transform.position.z) / length) * 100.0f;
		if ((percentage > 50) && !generated)
		{
			GenerateNew();
		}
		// 150% is half a piece length past this piece's end.
		if (percentage > 150)
		{
			DestroyMe();
		}
	}

	private void GenerateNew()
	{
		// Set before the call so Update requests only one next piece from this piece.
		generated = true;
		GetComponentInParent<PathGenerator>().GenerateNew();
	}

	private void DestroyMe()
	{
		// The merged meshes were made at runtime, so they go with the piece.
		foreach (Mesh mesh in combinedMeshes)
			Destroy(mesh);
		Destroy(gameObject);
	}

	private void CreateObstaclesNonCoroutine()
	{
		for (int i = 0; i < arrays.Length; ++i)
		{
			// Occupied cells are drawn again without advancing j, so all counts together must fit
			// in the grid. At the hardest level, the percentages add up to 80.5%.
			for (int j = 0; j < delegates[i](total); ++j)
			{
				int x = Random.Range(0, partitionsX), z = Random.Range(0, partitionsZ);
				if (!arr[x, z])
				{
					CreateThing(arrays[i], x, z, i);
					arr[x, z] = true;
				}
				else
				{
					--j;
				}
			}
		}
	}

	private IEnumerator CreateObstacles()
	{
		for (int i = 0; i < arrays.Length; ++i)
		{
			for (int j = 0; j < delegates[i](total); ++j)
			{
				int x = Random.Range(0, partitionsX), z = Random.Range(0, partitionsZ);
				if (!arr[x, z])
				{
					CreateThing(arrays[i], x, z, i);
					arr[x, z] = true;
				}
				else
				{
					--j;
				}
				yield return new WaitForSeconds(0.005f);
			}
		}
	}

	private void CreateThing(GameObject[] arr, int k, int q, int arrIndex)
	{
		int index = Random.Range(0, arr.Length);
		Vector3 newPosition = arr[index].transform.position;
		// The cell centre plus up to half a cell of jitter, then shifted 2 units. With 2.5-wide
		// cells, column 0 lands at -6.75 ± 1.25 and column 7 at 10.75 ± 1.25.
		newPosition.x = -10 + (xSize / 2.0f) + k * xSize + Random.Range(-xSize / 2.0f, xSize / 2.0f) + 2.0f;
		// Rows count back from the base row count, so row 0 sits farthest along z. An opening
		// piece's 20 rows therefore leave the nearest ten rows empty.
		newPosition.z = -10 + (zSize / 2.0f) + (basePartitionsZ - q) * zSize + Random.Range(-zSize / 2.0f, zSize / 2.0f);
		newPosition += transform.position;
		// y comes from the prefab's own position, lowered by 0.45.
		newPosition.y -= 0.45f;
		GameObject tempGO = Instantiate(arr[index], newPosition, arr[index].transform.rotation, transform);
		instantiatedObjects[arrIndex].Add(tempGO);
		// Only blocks are prepared, and only when they carry an IPreparable component.
		if (arrIndex == 0)
		{
			IPreparable toPrep = tempGO.GetComponent<IPreparable>();
			if (toPrep != null)
			{
				toPrep.Prepare();
			}
		}
	}
}
