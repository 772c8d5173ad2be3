// Stand-in for the Unity engine (UnityEngine): the player loop. It runs the frames (Awake,
// Start, FixedUpdate, rigidbody motion, Update, coroutines, then destroys and level loads),
// builds the scenes that the host registers, delivers hits and starts again from a fresh state.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        public const float fFrameTime = 0.02f;

        internal static List<GameObject> listObjects = new List<GameObject>();
        internal static List<MonoBehaviour> listBehaviours = new List<MonoBehaviour>();
        internal static List<Object> listToDestroy = new List<Object>();
        internal static string sLevelToLoad;

        private static Dictionary<string, Action> dictScenes = new Dictionary<string, Action>();
        private static Dictionary<string, MethodInfo> dictMethods = new Dictionary<string, MethodInfo>();

        static PlayerLoop()
        {
            Reset();
        }

        // Forgets every object, scene, saved pref and input: a fresh start.
        public static void Reset()
        {
            listObjects.Clear();
            listBehaviours.Clear();
            listToDestroy.Clear();
            dictScenes.Clear();
            sLevelToLoad = null;
            Time.timeScale = 1f;
            Screen.Reset();
            SystemInfo.Reset();
            Input.Reset();
            Application.platform = RuntimePlatform.LinuxPlayer;
            Application.loadedLevelName = string.Empty;
            QualitySettings.SetQualityLevel(2);
            PlayerPrefs.filePath = null;
            PlayerPrefs.DeleteAll();
        }

        // Application.LoadLevel(sName) runs build after the old scene is gone.
        public static void RegisterScene(string sName, Action build)
        {
            dictScenes[sName] = build;
        }

        public static void RunFrames(float fSeconds)
        {
            int iFrames = Math.Max(1, (int)Math.Round(fSeconds / fFrameTime));
            for (int i = 0; i < iFrames; i++)
                RunFrame();
        }

        public static void RunFrame()
        {
            StartPending();
            CallAll("FixedUpdate");
            foreach (GameObject go in listObjects.ToArray())
            {
                Rigidbody body = go.GetComponent<Rigidbody>();
                // Motion is velocity times deltaTime alone, with no gravity or collision response,
                // unlike Unity's physics.
                if (body != null && go.activeInHierarchy)
                    go.transform.position += body.velocity * Time.deltaTime;
            }
            // No LateUpdate pass follows Update here, whereas Unity calls LateUpdate after every
            // Update each frame.
            CallAll("Update");
            foreach (MonoBehaviour mb in listBehaviours.ToArray())
            {
                if (!mb.bStarted || !mb.isActiveAndEnabled)
                    continue;
                foreach (Coroutine co in mb.listCoroutines.ToArray())
                {
                    co.fWait -= Time.deltaTime;
                    if (co.fWait <= 0f)
                        co.Step();
                }
                mb.listCoroutines.RemoveAll(co => co.bDone);
            }
            Input.bKeyDown = false;

            foreach (Object obj in listToDestroy.ToArray())
                DestroyNow(obj);
            listToDestroy.Clear();

            if (sLevelToLoad != null)
            {
                string sName = sLevelToLoad;
                sLevelToLoad = null;
                foreach (GameObject go in listObjects.ToArray())
                {
                    if (go.transform.parent == null && !go.bKeep)
                        DestroyNow(go);
                }
                Application.loadedLevelName = sName;
                dictScenes[sName]();
            }
            PlayerPrefs.Save();
        }

        // The plane (goA) touches goB: a trigger on either side gives both OnTriggerEnter, else
        // both get OnCollisionEnter.
        public static void Hit(GameObject goA, GameObject goB)
        {
            Collider colA = goA.GetComponent<Collider>();
            Collider colB = goB.GetComponent<Collider>();
            // No Rigidbody is needed on either side here, whereas Unity sends trigger and
            // collision messages only when at least one of the pair has a Rigidbody.
            if (colA.isTrigger || colB.isTrigger)
            {
                goA.SendMessage("OnTriggerEnter", colB);
                goB.SendMessage("OnTriggerEnter", colA);
            }
            else
            {
                goA.SendMessage("OnCollisionEnter", new Collision { collider = colB });
                goB.SendMessage("OnCollisionEnter", new Collision { collider = colA });
            }
        }

        internal static void Added(Component comp)
        {
            MonoBehaviour mb = comp as MonoBehaviour;
            if (mb == null)
                return;
            listBehaviours.Add(mb);
            if (mb.gameObject.activeInHierarchy)
                Awake(mb);
        }

        internal static void AwakeTree(GameObject go)
        {
            foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>())
                Awake(mb);
        }

        private static void Awake(MonoBehaviour mb)
        {
            if (mb.bAwoken)
                return;
            mb.bAwoken = true;
            Invoke(mb, "Awake", null);
        }

        // Each waiting Start runs in creation order while its object is active and enabled, so a
        // Start that switches another object off defers that object's Start.
        private static void StartPending()
        {
            bool bAny = true;
            while (bAny)
            {
                bAny = false;
                foreach (MonoBehaviour mb in listBehaviours.ToArray())
                {
                    if (mb.bStarted || !mb.isActiveAndEnabled)
                        continue;
                    Awake(mb);
                    mb.bStarted = true;
                    Invoke(mb, "Start", null);
                    bAny = true;
                }
            }
        }

        private static void CallAll(string sMethod)
        {
            foreach (MonoBehaviour mb in listBehaviours.ToArray())
            {
                if (mb.bStarted && mb.isActiveAndEnabled)
                    Invoke(mb, sMethod, null);
            }
        }

        internal static void Invoke(MonoBehaviour mb, string sMethod, object arg)
        {
            MethodInfo mi = FindMethod(mb.GetType(), sMethod, arg == null ? 0 : 1);
            if (mi == null && arg != null)
                mi = FindMethod(mb.GetType(), sMethod, 0);
            if (mi == null)
                return;
            try
            {
                mi.Invoke(mb, mi.GetParameters().Length == 0 ? null : new object[] { arg });
            }
            catch (TargetInvocationException ex)
            {
                // The behaviour's own exception propagates out of the frame; Unity logs exceptions
                // from these callbacks and keeps running the loop.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
            }
        }

        internal static MethodInfo FindMethod(Type type, string sMethod, int iParams)
        {
            string sKey = type.FullName + "." + sMethod + "/" + iParams;
            MethodInfo mi;
            if (dictMethods.TryGetValue(sKey, out mi))
                return mi;
            for (Type t = type; t != null && mi == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == sMethod && m.GetParameters().Length == iParams)
                        mi = m;
                }
            }
            dictMethods[sKey] = mi;
            return mi;
        }

        internal static GameObject Clone(GameObject go, Transform trParent)
        {
            GameObject goNew = new GameObject(go.name);
            goNew.tag = go.tag;
            goNew.bActiveSelf = go.bActiveSelf;
            goNew.transform.parent = trParent;
            goNew.transform.localPosition = go.transform.localPosition;
            goNew.transform.localRotation = go.transform.localRotation;
            goNew.transform.localScale = go.transform.localScale;
            foreach (Component comp in go.listComponents.GetRange(1, go.listComponents.Count - 1))
            {
                Component compNew = comp.CloneFor(goNew);
                goNew.listComponents.Add(compNew);
                Added(compNew);
            }
            foreach (Transform child in go.transform)
                Clone(child.gameObject, goNew.transform);
            return goNew;
        }

        private static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go == null)
            {
                obj.bDestroyed = true;
                return;
            }
            foreach (Transform child in go.transform)
                DestroyNow(child.gameObject);
            go.transform.Detach();
            go.bDestroyed = true;
            listObjects.Remove(go);
            listBehaviours.RemoveAll(mb => ReferenceEquals(mb.gameObject, go));
        }
    }
}
