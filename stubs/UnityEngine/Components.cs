// Stand-in for the Unity engine's components (UnityEngine): renderers that only hold what they
// would draw, an Animator that plays no clips, box colliders that answer hit tests, an orthographic
// camera, and audio sources that write each sound they play as a line, busy for the clip's length.

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Bounds bounds;

        public Sprite(string name, float width = 1, float height = 1)
        {
            this.name = name;
            bounds.size = new Vector3(width, height, 0);
        }
    }

    public class Renderer : Component
    {
        public int sortingOrder;
        public string sortingLayerName = "Default";
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// This stub's SetBool does nothing, while Unity's Animator sets the named parameter, which
        /// its state machine can use to change state.
        /// </summary>
        public void SetBool(string name, bool value)
        {
        }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 size = Vector2.one;

        /// <summary>
        /// Hits inside the box in world space, scaled with the object; a disabled collider or an
        /// inactive object is hit by nothing.
        /// </summary>
        public bool OverlapPoint(Vector2 point)
        {
            if (!enabled || !gameObject.activeInHierarchy) return false;
            Vector3 scale = transform.lossyScale, centre = transform.position;
            return Mathf.Abs(point.x - centre.x) * 2 < Mathf.Abs(size.x * scale.x) && Mathf.Abs(point.y - centre.y) * 2 < Mathf.Abs(size.y * scale.y);
        }
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public static class Screen
    {
        /// <summary>
        /// This stub gives a fixed 1600 by 900, while Unity reports the size of the real screen or
        /// window.
        /// </summary>
        public static int width => 1600;
        public static int height => 900;
    }

    public class Camera : Behaviour
    {
        static Camera last;
        public float orthographicSize = 5;

        public Camera()
        {
            last = this;
        }

        /// <summary>
        /// This stub returns the camera built last, whatever its tag or state, while Unity returns
        /// the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => last;

        float Height => orthographicSize * 2;
        float Width => Height * Screen.width / Screen.height;

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / Width + 0.5f, (p.y - c.y) / Height + 0.5f, p.z - c.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (v.x - 0.5f) * Width, c.y + (v.y - 0.5f) * Height, c.z + v.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            return ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));
        }
    }

    public class AudioClip : Object
    {
        public float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        bool playing;
        float startTime;

        public bool isPlaying => playing && (loop || Time.time - startTime < clip.length);

        public void Play()
        {
            if (clip == null) return;
            playing = true;
            startTime = Time.time;
            Host.Out.WriteLine($"[sound] {name}: {clip.name}{(loop ? " (loop)" : "")}");
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            Host.Out.WriteLine($"[sound] {name}: {oneShot.name}");
        }

        public void Stop()
        {
            if (isPlaying) Host.Out.WriteLine($"[sound] {name}: stopped {clip.name}");
            playing = false;
        }
    }
}
