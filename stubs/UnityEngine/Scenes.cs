// Stand-in for the Unity engine (not Unity itself): scene loads, analytics and drag events.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene { public int buildIndex { get; internal set; } }
    public enum LoadSceneMode { Single }
    public sealed class AsyncOperation { }

    public static class SceneManager
    {
        static int active;
        /// <summary>Raised after a load, once the old scene's objects are gone, so a host can build the next scene.</summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => new Scene { buildIndex = active };
        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.LoadScene(sceneBuildIndex);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { Engine.LoadScene(sceneBuildIndex); return new AsyncOperation(); }

        internal static void Loaded(int index)
        {
            active = index;
            sceneLoaded?.Invoke(new Scene { buildIndex = index }, LoadSceneMode.Single);
        }
        internal static void Reset() { active = 0; sceneLoaded = null; }
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName) => CustomEvent(customEventName, new Dictionary<string, object>());
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Engine.AnalyticsEvents.Add((customEventName, eventData));
            return AnalyticsResult.Ok;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}
