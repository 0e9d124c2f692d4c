// Stands in for Unity's player loop, object lifetimes, Instantiate's copies and plain 2D physics.
// The host (example/) registers the scenes, loads one and runs frames through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<Transform> roots = new List<Transform>();
        public static List<Action> scenes = new List<Action>();
        public static bool quit;
        // The length of a frame: Unity's varies with the frame rate.
        public static double frameTime = 1 / 60.0;
        internal static int? sceneToLoad;
        static double time, fixedTime;
        static List<(GameObject obj, double at)> doomed = new List<(GameObject, double)>();
        static List<(MonoBehaviour owner, IEnumerator routine, double at)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        public static List<GameObject> Live()
        {
            var list = new List<GameObject>();
            foreach (var t in roots.ToArray()) Collect(t, list);
            return list;
        }

        static void Collect(Transform t, List<GameObject> list)
        {
            if (!t.gameObject.activeSelf) return;
            list.Add(t.gameObject);
            foreach (var c in t.children.ToArray()) Collect(c, list);
        }

        public static void LoadScene(int index)
        {
            foreach (var t in roots.ToArray()) Kill(t.gameObject);
            doomed.Clear();
            routines.Clear();
            touching.Clear();
            sceneToLoad = null;
            scenes[index]();
            AwakeAll(Live());
        }

        // Marks a GameObject built by the host as a prefab asset.
        public static GameObject MakeAsset(GameObject obj)
        {
            roots.Remove(obj.transform);
            obj.asset = true;
            return obj;
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / frameTime) && !quit; i++) Frame();
        }

        public static void Frame()
        {
            time += frameTime;
            AwakeAll(Live());
            foreach (var b in Behaviours())
            {
                if (b.enabled && !b.started && b.gameObject.alive)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            while (fixedTime + 0.02 <= time + 1e-9)
            {
                fixedTime += 0.02;
                Time.deltaTime = 0.02f;
                Send("FixedUpdate");
                Physics();
            }
            Time.deltaTime = (float)frameTime;
            Send("Update");
            foreach (var r in routines.ToArray())
            {
                if (r.at <= time && r.owner.gameObject.alive && routines.Remove(r)) Step(r.owner, r.routine);
            }
            Send("LateUpdate");
            var due = doomed.Where(d => d.at <= time).ToList();
            foreach (var d in due)
            {
                doomed.Remove(d);
                Kill(d.obj);
            }
            if (due.Count > 0) NullDestroyed();
            routines.RemoveAll(r => r.owner == null);
            Input.EndFrame();
            if (sceneToLoad is int next) LoadScene(next);
        }

        static List<MonoBehaviour> Behaviours() => Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static void AwakeAll(List<GameObject> objects)
        {
            foreach (var b in objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
            }
        }

        static void Send(string message)
        {
            foreach (var b in Behaviours())
            {
                if (b.enabled && b.started && b.gameObject.alive) Call(b, message);
            }
        }

        // Calls a message on every script of an active object, as Unity's SendMessage does.
        public static void Send(GameObject obj, string message, params object[] args)
        {
            foreach (var b in obj.components.OfType<MonoBehaviour>().ToList())
            {
                if (obj.alive) Call(b, message, args);
            }
        }

        static void Call(MonoBehaviour b, string message, params object[] args)
        {
            var method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return;
            try
            {
                method.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine) => Step(owner, routine);

        static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                // Only WaitForSeconds delays the resume. Any other yielded value resumes next
                // frame, whereas Unity waits for a yielded coroutine to finish.
                double wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
                routines.Add((owner, routine, time + Math.Max(wait - 1e-6, 1e-6)));
            }
        }

        internal static void Destroy(GameObject obj, float t)
        {
            if (obj != null && !obj.asset) doomed.Add((obj, time + t - 1e-6));
        }

        static void Kill(GameObject obj)
        {
            // Only flags the object and its components as destroyed. Unity also calls OnDisable
            // and OnDestroy on the scripts it destroys.
            if (obj.destroyed) return;
            obj.transform.siblings.Remove(obj.transform);
            foreach (var t in Tree(obj))
            {
                t.gameObject.destroyed = true;
                foreach (var c in t.gameObject.components) c.destroyed = true;
            }
        }

        // Unity's destroyed objects count as null inside the scripts' lists too (List.Contains(null)):
        // here those lists get real nulls in their place.
        static void NullDestroyed()
        {
            foreach (var b in Behaviours())
            {
                foreach (var f in b.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.GetValue(b) is IList list && !list.IsFixedSize)
                    {
                        for (int i = 0; i < list.Count; i++)
                        {
                            if (list[i] is Object o && o.destroyed) list[i] = null;
                        }
                    }
                }
            }
        }

        static IEnumerable<Transform> Tree(GameObject obj)
            => obj.transform.children.SelectMany(c => Tree(c.gameObject)).Prepend(obj.transform);

        internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            var copy = Copy(original, map);
            foreach (var pair in map)
            {
                if (pair.Key is Transform || pair.Key is GameObject) continue;
                foreach (var f in pair.Key.GetType().GetFields())
                {
                    f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
                }
            }
            if (parent != null) copy.transform.SetParent(parent);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (copy.alive) AwakeAll(Tree(copy).Select(t => t.gameObject).ToList());
            return copy;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name, original.transform.GetType()) { tag = original.tag, activeSelf = original.activeSelf };
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (var c in original.components.Skip(1))
            {
                var n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = copy;
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (var child in original.transform.children)
            {
                var t = Copy(child.gameObject, map).transform;
                t.SetParent(copy.transform);
                t.localPosition = child.localPosition;
                t.localRotation = child.localRotation;
            }
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var copy) ? copy : o;
            if (value is Array a)
            {
                var n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
                return n;
            }
            if (value is IList list)
            {
                var n = (IList)Activator.CreateInstance(list.GetType());
                foreach (var item in list) n.Add(Remap(item, map));
                return n;
            }
            return value;
        }

        static void Physics()
        {
            var live = Live();
            foreach (var body in live.SelectMany(g => g.components.OfType<Rigidbody2D>()))
            {
                // Bodies move only by their own velocity, with no gravity and no collision
                // response. In Unity a dynamic Rigidbody2D falls under gravity by default and is
                // pushed apart from solid colliders.
                body.transform.position += (Vector3)(body.velocity * 0.02f);
                body.transform.rotation = Quaternion.AngleAxis(body.angularVelocity * 0.02f, Vector3.forward) * body.transform.rotation;
            }
            var boxes = live.SelectMany(g => g.components.OfType<BoxCollider2D>()).ToList();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    var pair = boxes[i].id < boxes[j].id ? (boxes[i], boxes[j]) : (boxes[j], boxes[i]);
                    // Any two boxes on different objects raise events here. Unity sends contact
                    // and trigger messages only when at least one of the pair has a Rigidbody2D.
                    if (pair.Item1.gameObject != pair.Item2.gameObject && Overlap(pair.Item1, pair.Item2)) now.Add(pair);
                }
            }
            foreach (var (a, b) in now.Where(p => !touching.Contains(p)).ToList())
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Send(a.gameObject, "OnTriggerEnter2D", b);
                    Send(b.gameObject, "OnTriggerEnter2D", a);
                }
                else
                {
                    Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                    Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                }
            }
            // Only triggers get exit messages. Unity also sends OnCollisionExit2D when solid
            // colliders part, which this stub never does.
            foreach (var (a, b) in touching.Where(p => !now.Contains(p)).ToList())
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Send(a.gameObject, "OnTriggerExit2D", b);
                    Send(b.gameObject, "OnTriggerExit2D", a);
                }
            }
            touching = now;
        }

        // Two turned boxes overlap when no axis of either separates them; touching edges do not.
        static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector2 d = b.transform.position - a.transform.position;
            Vector2[] axes = { a.transform.right, a.transform.up, b.transform.right, b.transform.up };
            foreach (var n in axes)
            {
                if (Math.Abs(Dot(d, n)) >= Reach(a, n) + Reach(b, n)) return false;
            }
            return true;
        }

        static float Reach(BoxCollider2D box, Vector2 n)
            => box.size.x / 2 * Math.Abs(Dot(box.transform.right, n)) + box.size.y / 2 * Math.Abs(Dot(box.transform.up, n));

        static float Dot(Vector2 a, Vector2 b) => a.x * b.x + a.y * b.y;
    }
}
