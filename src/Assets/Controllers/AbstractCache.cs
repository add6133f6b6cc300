/*
 * Keeps a fixed pool of prefab instances for one kind of generated object and hands them out by
 * turning them on and off. The subclass's type name, minus "Cache", names the GenerableType value,
 * the Resources folder the prefabs load from and the scene object that parents the copies. For
 * BlocksCache that is "Blocks" for all three, and each copy is named like "<number>_Blocks".
 * GetObject turns on the first inactive copy. ReturnObjectToCache turns a copy off and tells Cache
 * its type, read back from the first character of the copy's name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Controllers
{
    public abstract class AbstractCache
    {
        protected GenerableType CacheType;
        protected String nameToLoad = string.Empty;

        protected List<GameObject> _prefabs = new List<GameObject>();
        /// <summary>
        /// Holds every copy the pool made, active or not. Whether a copy is free is read only from
        /// its active state.
        /// </summary>
        List<GameObject> _queue;

        protected Transform _parentTransform;

        /// <summary>
        /// InitRest is virtual and runs here, before any subclass constructor body.
        /// </summary>
        protected AbstractCache(int countToCreate = 0)
        {
            InitRest(countToCreate);
        }

        public virtual void InitRest(int countToCreate)
        {
            String name = GetType().Name;
            name = name.Substring(0, name.Length - "Cache".Length);

            // Enum.Parse throws if the trimmed class name is not a GenerableType member.
            CacheType = (GenerableType)Enum.Parse(CacheType.GetType(), name);
            _prefabs = Resources.LoadAll<GameObject>(name).ToList();
            _queue = new List<GameObject>();
            _parentTransform = GameObject.Find(name).GetComponent<Transform>();

            for (int i = 0; i < countToCreate; i++)
            {
                GameObject go = GameObject.Instantiate(RandomPrefab());
                // The numeric prefix is what ReturnObjectToCache and Cache.GetCache(GameObject)
                // parse to find the owning pool.
                go.name = (int)CacheType + "_" + name;
                Transform t = go.GetComponent<Transform>();
                t.SetParent(_parentTransform);

                _queue.Add(go);

                // New copies start inactive, which marks them free.
                Enqueue(go);
            }

        }

        public virtual GameObject GetObject()
        {
            return Dequeue();
        }

        public virtual void ReturnObjectToCache(GameObject obj)
        {
            Enqueue(obj);
            // Only the first character of the name is parsed, matching the single-digit prefix
            // written in InitRest.
            Cache.Instance.RaiseReturnedToCache((GenerableType)int.Parse(obj.name[0].ToString()));
        }

        protected GameObject RandomPrefab()
        {
            return _prefabs[UnityEngine.Random.Range(0, _prefabs.Count)];
        }

        protected void Enqueue(GameObject go)
        {
            go.SetActive(false);
        }

        protected GameObject Dequeue()
        {
            // The pool does not grow. When every copy is active, First throws
            // InvalidOperationException.
            GameObject go = _queue.First(x => x.activeInHierarchy == false);
            go.SetActive(true);
            return go;
        }
    }
}
