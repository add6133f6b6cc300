/*
 * Models an unlockable scarf keyed by a resource path. The constructor loads the icon and texture
 * under that path and reads the saved unlock flag. Unlock writes the flag back to PlayerPrefs and
 * notifies listeners.
 */
using System;
using UnityEngine;

namespace Assets
{
	public class Scarf
	{
		private bool unlocked;

		private string key;

		public Texture Texture
		{
			get;
			set;
		}

		public Material Material
		{
			get;
			set;
		}

		public string Name
		{
			get;
			set;
		}

		public Sprite Icon
		{
			get;
			set;
		}

		public bool IsUnlocked
		{
			get
			{
				return this.unlocked;
			}
		}

		public event Action ScarfUnlocked;

		public Scarf(string path)
		{
			this.key = path;
			this.Icon = Resources.Load<Sprite>(path + "/icon");
			this.Texture = Resources.Load<Texture>(path + "/texture");
			this.unlocked = (PlayerPrefs.HasKey(this.key) || path.Contains("Default"));
			// Takes the second '/' segment, so "Scarves/Red" gives "Red"; a path without '/'
			// throws IndexOutOfRangeException.
			this.Name = path.Split('/')[1];
		}

		public void Unlock()
		{
			this.unlocked = true;
			PlayerPrefs.SetInt(this.key, 1);
			if (this.ScarfUnlocked != null)
			{
				this.ScarfUnlocked();
			}
		}
	}
}
