// Stand-in for the Unity engine's loop, scene loading, input, time and cursor: the host builds the
// scenes, registers their builder, sets the input axes and runs the frames.
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new();
        internal static readonly List<GameObject> doomed = new();

        // Start once before the first Update, then FixedUpdate, a physics step and Update on the
        // active objects, and the end of the frame.
        public static void Frame()
        {
            foreach (Component c in Live(false))
            {
                c.started = true;
                Send(c, "Start");
            }
            Live(true).ForEach(c => Send(c, "FixedUpdate"));
            Live(true).OfType<Rigidbody>().ToList().ForEach(r => r.Step());
            Live(true).ForEach(c => Send(c, "Update"));
            EndFrame();
        }

        static List<Component> Live(bool started) =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).Where(c => c.started == started).ToList();

        // Removes the destroyed objects; a pending scene load then drops all that is not kept and
        // builds the new scene.
        public static void EndFrame()
        {
            doomed.ForEach(o => Unload(o));
            doomed.Clear();
            if (SceneManagement.SceneManager.next is string scene)
            {
                SceneManagement.SceneManager.next = null;
                objects.Where(o => !o.keep).ToList().ForEach(o => Unload(o));
                SceneManagement.SceneManager.builder(scene);
            }
        }

        // Takes the object and its children out of the scene; what is built and unloaded at once
        // is an asset such as a prefab.
        public static GameObject Unload(GameObject o)
        {
            o.Tree().ToList().ForEach(x => objects.Remove(x));
            o.transform.SetParent(null);
            return o;
        }

        internal static void Send(Component c, string methodName, object value = null)
        {
            MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new();
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    }

    public static class Time
    {
        public static float deltaTime = 0.02f;
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public class SerializeField : Attribute
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static Action<string> builder;
        internal static string next;
        public static void LoadScene(string sceneName) => next = sceneName;
    }
}
