// Stand-in for the DigitalRuby.Pooling asset (not the asset itself): a small working object
// pool, written from the game's calls. Objects are kept per key, switched off while cached and
// handed out again before new copies of the key's prefab are made.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DigitalRuby.Pooling
{
    public static class SpawningPool
    {
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, List<GameObject>> cache = new Dictionary<string, List<GameObject>>();
        static readonly Dictionary<GameObject, string> keyOf = new Dictionary<GameObject, string>();

        /// <summary>Registers the prefab that the key's copies are made from.</summary>
        public static void AddPrefab(string key, GameObject prefab)
        {
            prefabs[key] = prefab;
            if (!cache.ContainsKey(key)) cache[key] = new List<GameObject>();
        }

        /// <summary>A cached object of the key, or a new copy of its prefab, switched on.</summary>
        public static GameObject CreateFromCache(string key)
        {
            Forget();
            var list = cache[key];
            GameObject obj = list.FirstOrDefault();
            if (obj != null) list.Remove(obj);
            else
            {
                // Copied switched off, so that the copy is switched on once, below.
                var prefab = prefabs[key];
                bool wasActive = prefab.activeSelf;
                prefab.SetActive(false);
                obj = Object.Instantiate(prefab);
                prefab.SetActive(wasActive);
                keyOf[obj] = key;
            }
            obj.SetActive(true);
            return obj;
        }

        /// <summary>Switches the object off and keeps it for its key.</summary>
        public static void ReturnToCache(GameObject obj)
        {
            obj.SetActive(false);
            if (keyOf.TryGetValue(obj, out var key) && !cache[key].Contains(obj)) cache[key].Add(obj);
        }

        /// <summary>Returns every handed-out object to its cache.</summary>
        public static void RecycleActiveObjects()
        {
            Forget();
            foreach (var obj in keyOf.Keys.Where(o => o.activeSelf).ToList()) ReturnToCache(obj);
        }

        // Objects destroyed with their scene are dropped, not handed out again.
        static void Forget()
        {
            foreach (var dead in keyOf.Keys.Where(o => o == null).ToList()) keyOf.Remove(dead);
            foreach (var list in cache.Values) list.RemoveAll(o => o == null);
        }
    }
}
