// A stand-in for Unity, not Unity: sprites, lines, animator parameters and audio, keeping the values
// that the game sets so that they can be read back; nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
        internal readonly Vector2 pivot;
        /// <summary>The pivot is a share of the sprite's size: (0, 0.5) is the middle of its left edge.</summary>
        public Sprite(string name, float pivotX = 0.5f, float pivotY = 0.5f)
        {
            this.name = name;
            pivot = new Vector2(pivotX, pivotY);
        }
    }

    public struct Bounds
    {
        public Vector3 center;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Vector2 size = new Vector2(1, 1);
        internal Vector2 Pivot => sprite ? sprite.pivot : new Vector2(0.5f, 0.5f);
        public Bounds bounds => new Bounds { center = transform.ToWorld(new Vector2((0.5f - Pivot.x) * size.x, (0.5f - Pivot.y) * size.y)) };
    }

    public class LineRenderer : Component
    {
        private Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];

        internal override Component Clone()
        {
            var copy = (LineRenderer)base.Clone();
            copy.positions = new Vector3[2];
            return copy;
        }
    }

    /// <summary>Keeps its parameters; with no controller, no state is ever entered.</summary>
    public class Animator : Component
    {
        private Dictionary<string, int> parameters = new Dictionary<string, int>();
        public void SetBool(string name, bool value) => parameters[name] = value ? 1 : 0;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = 1;
        public void ResetTrigger(string name) => parameters[name] = 0;
        /// <summary>Reads a bool or a trigger.</summary>
        public bool GetBool(string name) => parameters.GetValueOrDefault(name) != 0;
        public int GetInteger(string name) => parameters.GetValueOrDefault(name);

        internal override Component Clone()
        {
            var copy = (Animator)base.Clone();
            copy.parameters = new Dictionary<string, int>(parameters);
            return copy;
        }
    }

    public struct AnimatorStateInfo { }

    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class AudioClip : Object
    {
        public readonly float length;
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    /// <summary>Plays from Play until its clip's length has run out, or Stop; a looping one until Stop.</summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        private bool playing;
        private float startedAt;

        public bool isPlaying => playing && clip && (loop || Time.time - startedAt < clip.length);

        public void Play()
        {
            playing = clip;
            startedAt = Time.time;
        }

        public void Stop() => playing = false;
    }

    public class AudioListener : Component { }
}
