// Stand-in for Unity's orthographic Camera, BoxCollider and Physics.RaycastAll (rays along +z hit x/y boxes).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Pixels map to world x and y with one fixed scale whatever the orthographic flag and rotation
    /// are, so perspective cameras are not modelled.
    /// </summary>
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5, nearClipPlane = 0.3f, farClipPlane = 1000;

        private float UnitsPerPixel { get { return 2 * orthographicSize / Screen.height; } }

        // Pixel (0,0) is the bottom left corner; the ray starts on the near plane.
        public Ray ScreenPointToRay(Vector3 pixel)
        {
            var c = transform.position;
            return new Ray(new Vector3(c.x + (pixel.x - Screen.width / 2f) * UnitsPerPixel, c.y + (pixel.y - Screen.height / 2f) * UnitsPerPixel, c.z + nearClipPlane), new Vector3(0, 0, 1));
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            var c = transform.position;
            return new Vector3((world.x - c.x) / UnitsPerPixel + Screen.width / 2f, (world.y - c.y) / UnitsPerPixel + Screen.height / 2f, world.z - c.z);
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public class Collider : Component
    {
        public bool enabled = true;

        internal virtual bool ContainsXY(Vector3 point) { return false; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;

        // The box is scaled by the lossy scale and sits around the world position.
        internal override bool ContainsXY(Vector3 point)
        {
            var scale = transform.lossyScale;
            var c = transform.position + Vector3.Scale(center, scale);
            return Mathf.Abs(point.x - c.x) <= Mathf.Abs(size.x * scale.x) / 2 && Mathf.Abs(point.y - c.y) <= Mathf.Abs(size.y * scale.y) / 2;
        }
    }

    public static class Physics
    {
        public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            // Direction, distance and z are ignored: a collider counts as hit when the ray
            // origin's x and y fall inside its box.
            foreach (var c in Host.Live<Collider>())
                if (c.enabled && c.gameObject.mActiveState && (layerMask & (1 << c.gameObject.layer)) != 0 && c.ContainsXY(ray.origin))
                    hits.Add(new RaycastHit { collider = c });
            return hits.ToArray();
        }
    }

    public struct LayerMask
    {
        public static int NameToLayer(string layerName) { return layerName == "Default" ? 0 : layerName == "2dUILayer" ? 8 : -1; }
    }
}
