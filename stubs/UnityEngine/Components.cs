// Stand-ins for UnityEngine's Animation (clips played for their length), ParticleSystem, Rigidbody,
// Collider (what Host.Touch reports a contact between), Camera, AudioSource and the assets AnimationClip, AudioClip, Material, Texture, Texture2D, Sprite:
// plain holders of their values, with no rendering, physics or sound.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        /// <summary>Seconds the clip plays.</summary>
        public float length = 1;
    }

    public sealed class Animation : Behaviour
    {
        [SerializeField] private List<AnimationClip> m_Clips = new List<AnimationClip>();
        private AnimationClip playing;
        private float playTime;

        public void AddClip(AnimationClip clip, string newName)
        {
            m_Clips.RemoveAll(c => c.name == newName);
            m_Clips.Add(new AnimationClip { name = newName, length = clip.length });
        }

        /// <summary>Plays the named clip from its start; a name with no clip, or an inactive object, does not play.</summary>
        public bool Play(string animation)
        {
            AnimationClip clip = m_Clips.Find(c => c.name == animation);
            if (clip == null || !isActiveAndEnabled) return false;
            playing = clip;
            playTime = 0;
            return true;
        }

        public bool IsPlaying(string name) => playing != null && playing.name == name;
        public bool isPlaying => playing != null;

        internal override void EngineUpdate()
        {
            if (playing == null) return;
            playTime += Time.deltaTime;
            if (playTime >= playing.length) playing = null;
        }

        internal override void OnLive(bool on)
        {
            if (!on) playing = null;
        }
    }

    public sealed class ParticleSystem : Component
    {
        private bool playing;
        public void Play() => playing = true;
    }

    public sealed class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        private bool sleeping;
        public void Sleep() { sleeping = true; velocity = Vector3.zero; }
        public void WakeUp() => sleeping = false;
    }

    /// <summary>No physics engine: the host reports which colliders touch (Host.Touch).</summary>
    public class Collider : Component { }

    public sealed class Camera : Behaviour
    {
        public DepthTextureMode depthTextureMode { get; set; }
        public Color backgroundColor { get; set; }
    }

    public class AudioClip : Object { }

    /// <summary>No sound device: a clip is "played" by holding it and the playing state.</summary>
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        private bool paused;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = clip != null; paused = false; }
        public void Pause() { if (isPlaying) { isPlaying = false; paused = true; } }
        public void UnPause() { if (paused) { isPlaying = true; paused = false; } }
        public void Stop() { isPlaying = false; paused = false; }
        public void PlayOneShot(AudioClip oneShot) { }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { texture = texture, rect = rect, name = texture.name };
    }
}
