// Stand-in for the Unity engine's scene management: the host registers one builder a scene, which makes
// the scene's objects in code; a load takes effect at the end of the frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
        public static bool operator ==(Scene a, Scene b) => a.name == b.name && a.buildIndex == b.buildIndex;
        public static bool operator !=(Scene a, Scene b) => !(a == b);
        public override bool Equals(object other) => other is Scene scene && this == scene;
        public override int GetHashCode() => buildIndex;
    }

    public static class SceneManager
    {
        static readonly List<Scene> scenes = new List<Scene>();
        internal static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();

        public static void Register(string name, int buildIndex, Action build)
        {
            scenes.RemoveAll(s => s.buildIndex == buildIndex);
            scenes.Add(new Scene { name = name, buildIndex = buildIndex });
            builders[buildIndex] = build;
        }

        public static void LoadScene(string sceneName) => Engine.pending = GetSceneByName(sceneName);
        public static void LoadScene(int sceneBuildIndex) => Engine.pending = scenes.Single(s => s.buildIndex == sceneBuildIndex);
        public static Scene GetActiveScene() => Engine.active;
        public static Scene GetSceneByName(string name) => scenes.Single(s => s.name == name);
    }
}
