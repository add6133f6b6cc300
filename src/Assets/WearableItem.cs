/*
 * Base for wearable menu items; Init does nothing unless a subclass overrides it.
 */
using UnityEngine;

namespace Assets
{
	public abstract class WearableItem : MonoBehaviour
	{
		protected Sprite Icon;

		protected Texture Texture;

		public bool Unlocked;

		public virtual void Init(string path, int price, Assets.Scripts.MyHuskyMenuPanel panel)
		{
		}
	}
}
