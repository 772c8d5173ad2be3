// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, as src/ and example/ use them. PlayerLoop runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool bDestroyed;
        private string sName = string.Empty;

        public virtual string name { get { return sName; } set { sName = value; } }

        internal virtual bool IsAlive()
        {
            return !bDestroyed;
        }

        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && obj.IsAlive();
        }

        public static bool operator ==(Object a, Object b)
        {
            bool bANull = !a;
            bool bBNull = !b;
            if (bANull || bBNull)
                return bANull == bBNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static Object Instantiate(Object original)
        {
            // Only a GameObject can be cloned here, and a component argument fails the cast; Unity
            // also clones from a component, copying its whole GameObject and returning the copy's
            // matching component.
            GameObject goNew = PlayerLoop.Clone((GameObject)original, null);
            goNew.name = original.name + "(Clone)";
            return goNew;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static void Destroy(Object obj)
        {
            PlayerLoop.listToDestroy.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.bKeep = true;
        }

        // Active objects with a T component, in creation order.
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> listFound = new List<T>();
            foreach (GameObject go in PlayerLoop.listObjects.ToArray())
            {
                if (go.activeInHierarchy)
                    listFound.AddRange(go.GetComponents<T>());
            }
            return listFound.ToArray();
        }

    }

    public sealed class GameObject : Object
    {
        internal List<Component> listComponents = new List<Component>();
        internal bool bActiveSelf = true;
        internal bool bKeep;

        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            Transform tr = new Transform();
            tr.goOwner = this;
            listComponents.Add(tr);
            PlayerLoop.listObjects.Add(this);
        }

        public Transform transform { get { return (Transform)listComponents[0]; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return bActiveSelf; } }

        public bool activeInHierarchy
        {
            get { return bActiveSelf && !bDestroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (bActiveSelf == value)
                return;
            // Only Awake is run on activation; Unity also calls OnEnable when an object becomes
            // active, and OnDisable when it goes inactive, which this stub never does.
            bActiveSelf = value;
            if (activeInHierarchy)
                PlayerLoop.AwakeTree(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            Component comp = (Component)Activator.CreateInstance(componentType);
            comp.goOwner = this;
            listComponents.Add(comp);
            PlayerLoop.Added(comp);
            return comp;
        }

        public T GetComponent<T>()
        {
            foreach (Component comp in listComponents)
            {
                if (comp is T && comp.IsAlive())
                    return (T)(object)comp;
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> listFound = new List<T>();
            foreach (Component comp in listComponents)
            {
                if (comp is T && comp.IsAlive())
                    listFound.Add((T)(object)comp);
            }
            return listFound.ToArray();
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> listFound = new List<T>(GetComponents<T>());
            foreach (Transform child in transform)
            {
                if (child.gameObject.activeInHierarchy)
                    listFound.AddRange(child.gameObject.GetComponentsInChildren<T>());
            }
            return listFound.ToArray();
        }

        // Calls the named method (public or not) on every MonoBehaviour of this object.
        public void SendMessage(string methodName, object value)
        {
            // A name that no behaviour defines is skipped silently; Unity's SendMessage with its
            // default options logs an error when there is no receiver.
            foreach (Component comp in listComponents.ToArray())
            {
                if (comp is MonoBehaviour)
                    PlayerLoop.Invoke((MonoBehaviour)comp, methodName, value);
            }
        }

        public static GameObject Find(string name)
        {
            // Only whole names are matched, while Unity also treats a name containing '/' as a
            // path down the hierarchy.
            return PlayerLoop.listObjects.Find(go => go.name == name && go.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws.
            return PlayerLoop.listObjects.Find(go => go.tag == tag && go.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return PlayerLoop.listObjects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject goOwner;

        public GameObject gameObject { get { return goOwner; } }
        public Transform transform { get { return goOwner.transform; } }
        public string tag { get { return goOwner.tag; } set { goOwner.tag = value; } }
        public override string name { get { return goOwner.name; } set { goOwner.name = value; } }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }

        internal override bool IsAlive()
        {
            return !bDestroyed && goOwner != null && !goOwner.bDestroyed;
        }

        public T GetComponent<T>()
        {
            return goOwner.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return goOwner.GetComponents<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return goOwner.GetComponentsInChildren<T>();
        }

        internal Component CloneFor(GameObject goNew)
        {
            Component comp = (Component)MemberwiseClone();
            comp.goOwner = goNew;
            MonoBehaviour mb = comp as MonoBehaviour;
            if (mb != null)
            {
                mb.bAwoken = false;
                mb.bStarted = false;
                mb.listCoroutines = new List<Coroutine>();
            }
            return comp;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;

        public bool isActiveAndEnabled { get { return enabled && IsAlive() && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool bAwoken;
        internal bool bStarted;
        internal List<Coroutine> listCoroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo mi = PlayerLoop.FindMethod(GetType(), methodName, 0);
            Coroutine co = new Coroutine(methodName, (IEnumerator)mi.Invoke(this, null));
            listCoroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine co in listCoroutines.FindAll(c => c.sMethod == methodName))
            {
                co.bDone = true;
                listCoroutines.Remove(co);
            }
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal string sMethod;
        internal IEnumerator routine;
        internal float fWait;
        internal bool bDone;

        internal Coroutine(string sMethodName, IEnumerator routineRun)
        {
            sMethod = sMethodName;
            routine = routineRun;
        }

        // Runs the routine to its next yield; a WaitForSeconds holds it for that much scaled time.
        internal void Step()
        {
            if (bDone || !routine.MoveNext())
            {
                bDone = true;
                return;
            }
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            // Any yield other than WaitForSeconds, a nested Coroutine included, resumes one frame
            // later; Unity waits for a yielded Coroutine to finish.
            fWait = wait != null ? wait.fSeconds : 0f;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float fSeconds;

        public WaitForSeconds(float seconds)
        {
            fSeconds = seconds;
        }
    }

    // Positions and rotations are kept local to the parent; scale stays local.
    public class Transform : Component, IEnumerable
    {
        private Transform trParent;
        private List<Transform> listChildren = new List<Transform>();

        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return trParent; }
            set
            {
                Vector3 vPos = position;
                Quaternion qRot = rotation;
                if (trParent != null)
                    trParent.listChildren.Remove(this);
                trParent = value;
                if (trParent != null)
                    trParent.listChildren.Add(this);
                position = vPos;
                rotation = qRot;
                if (gameObject.activeInHierarchy)
                    PlayerLoop.AwakeTree(gameObject);
            }
        }

        public Transform root { get { return trParent == null ? this : trParent.root; } }

        public Vector3 position
        {
            get { return trParent == null ? localPosition : trParent.position + trParent.rotation * localPosition; }
            set { localPosition = trParent == null ? value : Quaternion.Inverse(trParent.rotation) * (value - trParent.position); }
        }

        public Quaternion rotation
        {
            get { return trParent == null ? localRotation : trParent.rotation * localRotation; }
            set { localRotation = trParent == null ? value : Quaternion.Inverse(trParent.rotation) * value; }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Matrix4x4 localToWorldMatrix { get { return Matrix4x4.TRS(position, rotation, localScale); } }

        public Matrix4x4 worldToLocalMatrix
        {
            get
            {
                Vector3 vScaleInv = new Vector3(1f / localScale.x, 1f / localScale.y, 1f / localScale.z);
                return Matrix4x4.TRS(Vector3.zero, Quaternion.identity, vScaleInv) * Matrix4x4.TRS(Vector3.zero, Quaternion.Inverse(rotation), Vector3.one) * Matrix4x4.TRS(-position, Quaternion.identity, Vector3.one);
            }
        }

        public void LookAt(Vector3 worldPosition)
        {
            rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up);
        }

        internal void Detach()
        {
            if (trParent != null)
                trParent.listChildren.Remove(this);
        }

        public IEnumerator GetEnumerator()
        {
            return listChildren.ToArray().GetEnumerator();
        }
    }
}
