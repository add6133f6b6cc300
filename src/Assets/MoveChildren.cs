/*
 * Tweens every child of this object to a random point near a fixed origin, picking new
 * destinations every mixIntensity seconds, starting at once.
 */
using UnityEngine;

namespace Assets
{
    public class MoveChildren : MonoBehaviour {
        private Transform _transform;
        private Vector3 _originPoint;
        
        [SerializeField]
        private float moveFactor = 0.2f;

		public float mixIntensity = 2f;

        public void Awake() {
            _transform = GetComponent<Transform>();
            _originPoint = _transform.position + Vector3.right*2;

			InvokeRepeating ("Reposition", 0, mixIntensity);
        }

		void Reposition()
		{
			for (int i = 0; i < _transform.childCount; i++) {
				// The integer range gives -50..9 units left and the float range 0..40 units
				// forward, so a roll of -50 and 0 puts the child 50 units right of the origin.
				var destination = _originPoint + Random.Range(-50, 10)*Vector3.left + Random.Range(0f, 40f)*Vector3.forward;
				LeanTween.moveLocal(_transform.GetChild(i).gameObject, destination, mixIntensity);
			}
		}
    }
}
