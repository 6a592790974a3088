// Stand-in for the Lean packages: Lean.Common (LeanSelectable), Lean.Touch (camera drag and pinch) and Lean.Pool (Dispenser).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Lean.Common
{
    public class LeanSelectable : MonoBehaviour
    {
        public bool SelfSelected { get; set; }
    }
}

namespace Lean.Touch
{
    /// <summary>Drags the camera with the fingers; a console host has no fingers, so only its enabled state counts.</summary>
    public class LeanDragCamera : MonoBehaviour
    {
    }

    public class LeanPinchCamera : MonoBehaviour
    {
        public float Zoom = 50;
        public float ClampMin = 10;
        public float ClampMax = 60;
    }
}

namespace Lean.Pool
{
    /// <summary>A pool of prefab copies kept under their owner; an item handed out goes back when disabled or when its lifetime ends.</summary>
    public class Dispenser
    {
        private GameObject owner;
        private GameObject prefab;
        private Action<GameObject> onCreate;
        private float lifetime;
        private readonly List<GameObject> free = new List<GameObject>();
        private readonly Dictionary<GameObject, float> inUse = new Dictionary<GameObject, float>();

        public void Init(GameObject owner, GameObject prefab, Action<GameObject> onCreate, int preload, float lifetime)
        {
            this.owner = owner;
            this.prefab = prefab;
            this.onCreate = onCreate;
            this.lifetime = lifetime;
            for (int i = 0; i < preload; i++) free.Add(Create());
        }

        private GameObject Create()
        {
            var item = UnityEngine.Object.Instantiate(prefab, owner.transform);
            item.SetActive(false);
            onCreate?.Invoke(item);
            return item;
        }

        /// <summary>A negative lifetime takes the one given to Init.</summary>
        public GameObject GetItem(float itemLifetime)
        {
            GameObject item;
            if (free.Count > 0)
            {
                item = free[free.Count - 1];
                free.RemoveAt(free.Count - 1);
            }
            else
            {
                item = Create();
            }
            inUse[item] = Time.time + (itemLifetime < 0 ? lifetime : itemLifetime);
            return item;
        }

        public void DisableItem(GameObject item)
        {
            if (!inUse.Remove(item)) return;
            item.SetActive(false);
            item.transform.SetParent(owner.transform);
            free.Add(item);
        }

        /// <summary>Takes back the items whose lifetime has run out, in scaled time.</summary>
        public void PausedUpdate()
        {
            foreach (var pair in new List<KeyValuePair<GameObject, float>>(inUse))
            {
                if (pair.Value <= Time.time) DisableItem(pair.Key);
            }
        }
    }
}
