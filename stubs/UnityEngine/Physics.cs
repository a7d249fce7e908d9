// Stands in for the Unity engine: colliders, contacts, rigidbodies and gravity (no solver: the host reports contacts).
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }

    public class MeshCollider : Collider { }
    public class BoxCollider : Collider { }

    public class Collision
    {
        internal Collision(GameObject gameObject, Collider collider) { this.gameObject = gameObject; this.collider = collider; }

        public Collider collider { get; }
        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
    }

    public class Rigidbody : Component
    {
        [field: NonSerialized] public Vector3 velocity { get; set; }
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
    }

    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
    }
}
