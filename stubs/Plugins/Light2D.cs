// Stand-in for the Light2D asset (not the asset itself): no lighting is rendered; these plain
// components keep the values the game sets on them.
using UnityEngine;

namespace Light2D
{
    public class LightSprite : MonoBehaviour
    {
        public Material Material;
        public Color Color = new Color(1, 1, 1, 1);
    }

    public class LightingSystem : MonoBehaviour
    {
        public float LightPixelSize = 0.05f;
        public float LightCameraSizeAdd = 3;

        /// <summary>The lighting system in the scene.</summary>
        public static LightingSystem Instance { get; private set; }

        void Awake() { Instance = this; }
    }

    public class LightObstacleGenerator : MonoBehaviour { }
}

// The asset plug-ins below are named in using lines only; nothing of them is called.
namespace Soomla { internal static class NamedOnly { } }
namespace Soomla.Profile { internal static class NamedOnly { } }
namespace DG.Tweening { internal static class NamedOnly { } }
