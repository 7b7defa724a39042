// Stand-in for Unity's built-in components: sprites and sound (blank named placeholders; a sound
// played is logged), colliders, the camera (which sends OnBecameVisible), canvases and the Animator,
// which records the state played and calls its StateMachineBehaviours when a state ends.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play() { PlayOneShot(clip); }

        public void PlayOneShot(AudioClip sound) { Debug.Log("sound: " + (sound ? sound.name : name)); }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        internal bool seen;
    }

    public class Collider2D : Behaviour
    {
    }

    public class Canvas : Behaviour
    {
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5, aspect = 9f / 16;

        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }

        /// <summary>Each sprite that comes into the first active camera's view gets OnBecameVisible once.</summary>
        internal static void SendVisibility()
        {
            var cameras = Object.FindObjectsOfType<Camera>();
            if (cameras.Length == 0) return;
            var camera = cameras[0];
            foreach (var r in Object.FindObjectsOfType<SpriteRenderer>())
            {
                var d = r.transform.position - camera.transform.position;
                if (r.seen || System.Math.Abs(d.y) > camera.orthographicSize || System.Math.Abs(d.x) > camera.orthographicSize * camera.aspect) continue;
                r.seen = true;
                r.SendMessage("OnBecameVisible");
            }
        }
    }

    public struct AnimatorStateInfo
    {
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    public class Animator : Behaviour
    {
        public string state = "Default";
        /// <summary>Seconds a state lasts before it ends by itself; 0 for a state that loops.</summary>
        public float stateLength;
        public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        float stateTime;

        public void Play(string stateName)
        {
            ExitState();
            state = stateName;
            stateTime = 0;
        }

        void Update()
        {
            if (state != null && stateLength > 0 && (stateTime += Time.deltaTime) >= stateLength) ExitState();
        }

        void ExitState()
        {
            if (state == null) return;
            state = null;
            foreach (var b in behaviours) b.OnStateExit(this, new AnimatorStateInfo(), 0);
        }
    }
}
