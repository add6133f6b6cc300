/*
 * On each enable, adds one of four pickup components chosen at random (index 0 to 3, equally
 * likely). On disable it removes that same component, so each enable can give a different pickup.
 */
using Assets.Scripts.Controllers;
using Assets.Scripts.Effectors;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.SceneActiveObjects
{
	public class RandomObject : MonoBehaviour
	{
		public List<AudioClip> audioClips;
		private Type[] types = new Type[] { typeof(Speeder), typeof(Switcher), typeof(TimeObject), typeof(Ghoster) };
		private Type generated;

		void Awake()
		{
			
		}

		public void OnEnable()
		{
			int rand = UnityEngine.Random.Range(0, types.Length);
			generated = types[rand];
			gameObject.AddComponent(generated);
		}

		public void OnDisable()
		{
			Destroy(GetComponent(generated));
			generated = null;
		}
	}
}
