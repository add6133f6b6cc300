/*
 * Base for scene objects the player can trigger; each subclass does its work in DoAction.
 */
using UnityEngine;

namespace Assets.Scripts.SceneActiveObjects
{
	public abstract class ActionableMonoBehaviour : MonoBehaviour 
	{
		public abstract void DoAction();
	}
}
