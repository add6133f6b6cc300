/*
 * Base for in-game UI panels: Activate and Deactivate show or hide the panel object and keep the
 * active flag in step, while Start and Update are empty hooks for subclasses.
 */
using Assets.Scripts.Controllers;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public abstract class InGamePanel : MonoBehaviour {
	protected bool MainPanel = false;
	protected bool active = false;
	
	public virtual void Start()
	{
		
	}
	
	public virtual void Activate()
	{
		gameObject.SetActive (true);
		active = true;
	}

	public virtual void Deactivate()
	{
		gameObject.SetActive (false);
		active = false;
	}

	public virtual void Update()
	{
		
	}
	
}
