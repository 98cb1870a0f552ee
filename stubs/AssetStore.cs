// Stand-ins for asset-store packages: plain components for Realistic Car Controller's camera, the
// Simple Waypoint System's path mover and the map marker, and the namespaces the scripts only name.
using UnityEngine;

public class RCC_Camera : MonoBehaviour { }

public class MapMarker : MonoBehaviour { public bool isActive; }

namespace SWS
{
	// Enabled, it walks its object along the path; the host reports where the path ends.
	public class splineMove : MonoBehaviour { }
}

namespace DG.Tweening { }
namespace RCC_CustomInspector { }
namespace DarkArtsStudios.ScreenshotCreator { }
