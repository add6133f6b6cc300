/*
 * Any object entering this trigger is returned to the cache pool that GetCache finds for it.
 */
using UnityEngine;

public class Eraser : MonoBehaviour {
    void OnTriggerEnter(Collider col)
    {
        Assets.Controllers.Cache.Instance.GetCache(col.gameObject).ReturnObjectToCache(col.gameObject);
    }
}
