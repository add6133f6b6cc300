/*
 * Shared base for pickups. Awake caches the transform, collider, sound and renderers, OnEnable
 * records the pose, and a trigger from the player tag calls the subclass's DoAction. Subclasses
 * call DoAnimation, which disables the collider, shrinks and fades the highlight sprite over 0.2 s
 * and hides the model. 2.5 s later, InvokableCache restores the pose and visuals and then destroys
 * the object.
 */
using UnityEngine;

namespace Assets.Scripts.SceneActiveObjects
{
	public abstract class PickupableActionableMonoBehaviour : ActionableMonoBehaviour
	{
		protected Transform _t;
		protected Collider _collider;

		protected Vector3 _defaultPosition;
		protected Quaternion _defaultRotation;
		protected bool _doAnimation = true;
		private Color tempHiglightColor;
		protected SpriteRenderer highlight;
		private Color tempModelColor;
		protected Material objectRendererMaterial;
		protected Renderer objectRenderer;

		public AudioClip SpecialClip;
		public SoundInvoker soundInvoker;

		protected virtual void Awake()
		{
			_t = GetComponent<Transform>();
			_collider = GetComponent<Collider>();
			soundInvoker = GetComponent<SoundInvoker>();

			// A SpriteRenderer child is required; its colour is kept so that alpha changes keep
			// the hue.
			highlight = GetComponentInChildren<SpriteRenderer>();
			tempHiglightColor = highlight.color;

			objectRenderer = GetComponentInChildren<MeshRenderer>();
			// Falls back to a skinned mesh for animated models; one of the two must exist.
			if (objectRenderer == null)
			{
				objectRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
			}
			// Renderer.material gives this renderer its own copy, so colour changes don't reach
			// other objects that share the material.
			objectRendererMaterial = objectRenderer.material;
			tempModelColor = objectRendererMaterial.color;
		}

		protected void InvokableCache()
		{
			_t.position = _defaultPosition;
			_t.localScale = Vector3.one;
			_t.rotation = _defaultRotation;
			tempHiglightColor.a = 1;
			highlight.color = tempHiglightColor;
			objectRenderer.enabled = true;
			ChangeAlpha(1);
			_collider.enabled = true;
			Destroy(gameObject);
		}

		public void OnTriggerEnter(Collider c)
		{
			if (c.CompareTag("Player"))
			{
				DoAction();
			}
		}

		protected void ChangeAlpha(float f)
		{
			tempHiglightColor.a = f;
			highlight.color = tempHiglightColor;
		}

		protected void ChangeModelAlpha(float f)
		{
			tempModelColor.a = f;
			objectRendererMaterial.color = tempModelColor;
			objectRenderer.material = objectRendererMaterial;
			print(tempModelColor);
		}

		protected virtual void OnEnable()
		{
			_defaultPosition = _t.position;
			_defaultRotation = _t.rotation;
		}

		protected void DoAnimation()
		{
			_collider.enabled = false;
			// The target scale (0.15, 0.15, 0) also flattens the sprite's z as it shrinks.
			LeanTween.scale(highlight.gameObject, (Vector3.right + Vector3.up) * 0.15f, 0.2f);
			LeanTween.value(highlight.gameObject, ChangeAlpha, 1.0f, 0.0f, 0.2f);
			objectRenderer.enabled = false;
			Invoke("InvokableCache", 2.5f);
		}
	}
}
