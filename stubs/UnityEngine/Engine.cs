// Stand-in for the Unity engine: the host's side of it, which the example calls in Unity's place.
// It loads scenes from the builders the host registers, runs frames of a given length with Unity's order
// (Start, Update, coroutines, then destroys and scene loads at the end of the frame) and feeds the input.
// Nothing is rendered and no sound is played: the host shows the objects as text, AudioSource prints a line.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Only Unity's order of Start, Update and coroutines is kept here; a coroutine that yields
    /// another coroutine resumes the next frame, whereas Unity waits until the inner one finishes.
    /// </summary>
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static Scene active, pending;
        internal static bool building;
        static int frame;

        // The live objects of the loaded scene and those kept through loads, in the order they were made.
        public static IReadOnlyList<GameObject> Objects => objects;

        public static bool QuitRequested { get; internal set; }

        // Forgets every object, the time, the input and the saved settings, then loads the scene.
        public static void Boot(string scene)
        {
            doomed.AddRange(objects);
            coroutines.Clear();
            Time.Reset();
            PlayerPrefs.values.Clear();
            Gamepad.current = null;
            QuitRequested = false;
            SceneManager.LoadScene(scene);
            EndFrame();
        }

        // A template for Instantiate: in no scene, never updated.
        public static GameObject Prefab(string name) => new GameObject(name, false);

        // Presses the key during the next frame.
        public static void Press(KeyCode key) => Input.pressed = key;

        public static void Frame(float seconds)
        {
            frame++;
            Time.Advance(seconds);
            foreach (var behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (var behaviour in Behaviours().Where(b => b.started))
                behaviour.Call("Update");
            foreach (var coroutine in coroutines.ToArray())
                if (!coroutine.stopped && coroutine.frame < frame && Time.time >= coroutine.until) Step(coroutine);
            Input.pressed = KeyCode.None;
            EndFrame();
        }

        static IEnumerable<MonoBehaviour> Behaviours() => objects.Where(o => o.activeInHierarchy)
            .SelectMany(o => o.GetComponents<MonoBehaviour>()).ToArray();

        static void EndFrame()
        {
            Flush();
            if (pending.name == null) return;
            active = pending;
            pending = default;
            doomed.AddRange(objects.Where(o => !o.kept));
            Flush();
            building = true;
            SceneManager.builders[active.buildIndex]();
            building = false;
            WakeAll();
            Flush();
        }

        static void Flush()
        {
            foreach (var gameObject in doomed)
            {
                gameObject.destroyed = true;
                gameObject.components.ForEach(c => c.destroyed = true);
            }
            doomed.Clear();
            objects.RemoveAll(o => o.destroyed);
            coroutines.RemoveAll(c => c.stopped || c.owner.destroyed);
        }

        internal static void Enter(GameObject gameObject)
        {
            gameObject.live = true;
            objects.Add(gameObject);
            if (!building && gameObject.activeInHierarchy) Array.ForEach(gameObject.GetComponents<MonoBehaviour>(), Wake);
        }

        // Awake, then OnEnable, for each component of an active object that has not woken yet.
        internal static void WakeAll()
        {
            foreach (var behaviour in Behaviours().Where(b => !b.awake))
                Wake(behaviour);
        }

        internal static void Wake(MonoBehaviour behaviour)
        {
            behaviour.awake = true;
            behaviour.Call("Awake");
            behaviour.Call("OnEnable");
        }

        // Runs the coroutine up to its next yield: null waits a frame, WaitForSeconds that much scaled time.
        internal static Coroutine Run(Coroutine coroutine)
        {
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        static void Step(Coroutine coroutine)
        {
            coroutine.frame = frame;
            if (!coroutine.routine.MoveNext()) coroutine.stopped = true;
            else coroutine.until = coroutine.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }
    }
}
