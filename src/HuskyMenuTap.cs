/*
 * Raises HuskyClicked on a pointer click through Unity's event system; OnClick raises the same
 * event.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class HuskyMenuTap : MonoBehaviour, IPointerClickHandler {
    void Start () {
		
	}

    public event System.Action HuskyClicked;

    public void OnPointerClick (PointerEventData eventData)
    {
        HuskyClicked?.Invoke();
    }

    void OnClick()
    {
        HuskyClicked?.Invoke();
    }
}
