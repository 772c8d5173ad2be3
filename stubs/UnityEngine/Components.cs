// Stand-in for the Unity engine (UnityEngine): cameras, physics, particles, sound, GUI and mesh
// components. There is no rendering, sound or physics solver: they keep their values only.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (Camera cam in FindObjectsOfType<Camera>())
                {
                    if (cam.enabled && cam.tag == "MainCamera")
                        return cam;
                }
                return null;
            }
        }
    }

    public class Canvas : Behaviour
    {
    }

    // PlayerLoop moves its object by velocity each frame.
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool freezeRotation;
        public bool useGravity;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class Collision
    {
        public Collider collider;
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
    }

    // Playing from Play until Stop.
    public class AudioSource : Behaviour
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Animation : Behaviour
    {
        public void Stop()
        {
        }
    }

    // Placed by its transform's position in viewport coordinates (0..1).
    public class GUIText : Behaviour
    {
        public string text = string.Empty;
        public int fontSize;
        public Color color = Color.white;

        public Rect GetScreenRect()
        {
            // Width and height are always zero here, not the text's pixel size as in Unity; e.g.
            // position x 0.5, y 0.25 on a 1280 by 720 screen gives the corner 640, 180.
            return new Rect(transform.position.x * Screen.width, transform.position.y * Screen.height, 0f, 0f);
        }
    }

    public class GUITexture : Behaviour
    {
        public Rect pixelInset;
    }

    public class Material : Object
    {
        public bool SetPass(int pass)
        {
            return true;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] sharedMaterials = new Material[0];

        public Material sharedMaterial
        {
            get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
            set { sharedMaterials = new Material[] { value }; }
        }

        public Material material
        {
            // Returns the shared material itself, unlike Unity, whose material getter gives the
            // renderer its own copy, so a change here reaches every renderer that shares it.
            get { return sharedMaterial; }
            set { sharedMaterial = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Mesh : Object
    {
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
        {
        }
    }

    public struct CombineInstance
    {
        public Mesh mesh;
        public Matrix4x4 transform;
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;

        public Mesh mesh
        {
            get
            {
                if (sharedMesh == null)
                    sharedMesh = new Mesh();
                return sharedMesh;
            }
            set { sharedMesh = value; }
        }
    }

    public static class GL
    {
        public const int LINES = 1;

        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void Begin(int mode) { }
        public static void End() { }
        public static void Vertex3(float x, float y, float z) { }
    }

    public static class Gizmos
    {
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}
