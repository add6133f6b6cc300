/*
 * Lets an on-screen UI element steer the player while the pointer is over it, writing a signed
 * value into PlayerController.Horizontal on enter and zero on exit.
 */
using Assets.Scripts.Effectors;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets
{
    public class MoveButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        public Direction Dir;
        private float _myDir;
        private PlayerController _pController;

        private void Start() {
            _pController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
            // Turns the enum value into a steering sign: 0 gives -1 and 1 gives +1.
            _myDir = ((float) Dir)*2 - 1;
        }
        public void OnPointerEnter(PointerEventData eventData) {
            _pController.Horizontal = _myDir;
        }
        public void OnPointerExit(PointerEventData eventData) {
            _pController.Horizontal = 0;
        }
    }
}
