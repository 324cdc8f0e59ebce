// Stand-in for the game engine (Unity): vectors, the camera, rays and box colliders. The camera is
// orthographic with one screen unit to one world unit; a ray runs along +z.
using System;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    public struct Ray
    {
        public Vector3 origin;

        public Ray(Vector3 origin)
        {
            this.origin = origin;
        }
    }

    public struct RaycastHit
    {
        public Transform transform { get; internal set; }
    }

    public sealed class Camera : Behaviour
    {
        public static Camera main
        {
            get { return Live<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera"); }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(new Vector3(position.x, position.y, transform.position.z));
        }
    }

    public sealed class BoxCollider : Behaviour
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public static class Physics
    {
        // Hits the nearest enabled box, on an active object, that holds the ray.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = float.MaxValue;
            Vector3 o = ray.origin;
            foreach (BoxCollider box in Object.Live<BoxCollider>())
            {
                Vector3 c = box.transform.position;
                Vector3 s = box.size;
                float distance = c.z - s.z / 2 - o.z;
                if (box.enabled && Math.Abs(o.x - c.x) <= s.x / 2 && Math.Abs(o.y - c.y) <= s.y / 2
                    && c.z + s.z / 2 >= o.z && distance < nearest)
                {
                    nearest = distance;
                    hitInfo.transform = box.transform;
                }
            }
            return hitInfo.transform != null;
        }
    }
}
