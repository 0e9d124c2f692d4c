// Stands in for Unity's built-in components: physics bodies and boxes, sprites, the animator and the camera.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float mass = 1;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class Sprite : Object
    {
        /// <summary>
        /// Unity's Sprite has no public constructor and is made with Sprite.Create. This stub
        /// builds one from just a name.
        /// </summary>
        public Sprite(string name) { this.name = name; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Vector2 size = new Vector2(1, 1);
        public override string Shows() => $"sprite {sprite?.name} {size}";
    }

    public class Animator : Behaviour
    {
        Dictionary<string, object> values = new Dictionary<string, object>();
        public void SetBool(string name, bool value) { values[name] = value; }
        public void SetInteger(string name, int value) { values[name] = value; }
        public bool GetBool(string name) => values.TryGetValue(name, out var v) && (bool)v;
        public int GetInteger(string name) => values.TryGetValue(name, out var v) ? (int)v : 0;
        public override string Shows() => "animator" + string.Concat(values.Select(v => $" {v.Key}={v.Value}"));
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        // An orthographic camera: the screen's height spans twice its size, centred on the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // Ignores the camera's rotation, which Unity's conversion applies.
            float unit = orthographicSize * 2 / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x - Screen.width / 2f) * unit, c.y + (position.y - Screen.height / 2f) * unit, c.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float unit = orthographicSize * 2 / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(Screen.width / 2f + (position.x - c.x) / unit, Screen.height / 2f + (position.y - c.y) / unit, position.z - c.z);
        }

        public override string Shows() => $"camera size {orthographicSize:F2}";
    }
}
