/*
 * Makes the object bob up and down. Each frame it moves half a unit per second in the current
 * direction. The direction flips every second, starting after a random delay of up to one second
 * so that ghosts bob out of step.
 */
using UnityEngine;

public class GhostHovering : MonoBehaviour {
	private int _current;
	private Vector3[] _dirs = {Vector3.up, Vector3.down};
	public float spread = 2.5f;
	private Transform _transform;
	private GameObject _child;
	public bool busted;
	private bool waited;

	// Use this for initialization
	void Start () {
		_transform = GetComponent<Transform>();
		_child = transform.GetChild(0).gameObject;

		InvokeRepeating("ChangeDir", Random.Range(0f, 1f), 1f);
	}
	
	// Update is called once per frame
	void Update () {
		_transform.Translate(_dirs[_current] * Time.deltaTime * 0.5f);
	}
	
	private void ChangeDir()
	{
		_current = (_current + 1) % _dirs.Length;
	}
}
