/*
 * Editor helper that runs in edit mode and uses two bool fields as inspector buttons. Setting
 * generate spawns 100 cubes at positions from the sibling GhostsCone, and setting destroyAll
 * destroys the cubes it spawned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[ExecuteInEditMode]
public class ConeTest : MonoBehaviour
{
	private GhostsCone gc;

	private List<GameObject> gos = new List<GameObject>();

	public bool generate;

	public bool destroyAll;

	public bool transoformToGlobal;

	private void Start()
	{
		this.gc = base.GetComponent<GhostsCone>();
	}

	private void Update()
	{
		if (this.destroyAll)
		{
			this.destroyAll = false;
			this.gos.ForEach(delegate(GameObject o)
			{
				UnityEngine.Object.DestroyImmediate(o);
			});
		}
		if (this.generate)
		{
			this.generate = false;
			for (int i = 0; i < 100; i++)
			{
				Vector3 newLocalPosition = this.gc.GetNewLocalPosition();
				this.gos.Add(GameObject.CreatePrimitive(PrimitiveType.Cube));
				// Positions stay local unless transoformToGlobal routes them through
				// MakeLocalTargetGlobal.
				this.gos.Last().transform.position = (this.transoformToGlobal ? this.gc.MakeLocalTargetGlobal(newLocalPosition) : newLocalPosition);
			}
		}
	}
}
