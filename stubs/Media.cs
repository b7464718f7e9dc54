// Stand-in for Unity: camera, sound, sprites, animator and line renderer. It draws nothing: these
// hold what the scripts set, and a sound started is printed by the host, with its volume.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => Engine.LiveObjects().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float aspect = (float)Screen.width / Screen.height;
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x / Screen.width * 2 - 1) * orthographicSize * aspect,
                centre.y + (position.y / Screen.height * 2 - 1) * orthographicSize, centre.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float aspect = (float)Screen.width / Screen.height;
            Vector3 centre = transform.position;
            return new Vector3(((position.x - centre.x) / (orthographicSize * aspect) + 1) / 2 * Screen.width,
                ((position.y - centre.y) / orthographicSize + 1) / 2 * Screen.height, position.z - centre.z);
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
        public float pitch = 1;
        double playingUntil = -1;

        public bool isPlaying => playingUntil > Engine.realTime;

        public void Play()
        {
            playingUntil = loop ? double.PositiveInfinity : Engine.realTime + clip.length / pitch;
            Started(clip);
        }

        public void PlayOneShot(AudioClip oneShot) => Started(oneShot);

        public void Stop() => playingUntil = -1;

        void Started(AudioClip played) => Engine.output.WriteLine("sound " + played.name + " volume " + volume.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
    }

    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
        public bool flipY;
    }

    public class LineRenderer : Component
    {
        public Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    public struct AnimatorStateInfo
    {
        /// <summary>
        /// IsName always returns false in this stub, whatever state the animator is in; Unity's
        /// returns true when the current state has that name.
        /// </summary>
        public bool IsName(string name) => false;
    }

    public class Animator : Behaviour
    {
        readonly System.Collections.Generic.Dictionary<string, object> parameters = new System.Collections.Generic.Dictionary<string, object>();

        public void SetBool(string name, bool value) => parameters[name] = value;

        public bool GetBool(string name) => parameters.TryGetValue(name, out object value) && (bool)value;

        public void SetInteger(string name, int value) => parameters[name] = value;

        /// <summary>
        /// The layer index is ignored and a blank state info comes back, so any IsName check on it
        /// fails; Unity reports the state actually playing on that layer.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo();
    }
}

namespace UnityEngine.Events
{
    using System;
    using System.Collections.Generic;

    public delegate void UnityAction();

    // A call that the scene wires as the Unity editor does: a target, its method's name and the
    // argument; it is copied with the object, and its target follows into the copy.
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public Object objectArgument;
        public int intArgument;
    }

    [Serializable]
    public class UnityEvent
    {
        public List<PersistentCall> calls = new List<PersistentCall>();
        event UnityAction listeners;

        public void AddListener(UnityAction call) => listeners += call;

        public void AddPersistentListener(Object target, string methodName, object argument = null)
        {
            calls.Add(new PersistentCall { target = target, methodName = methodName, objectArgument = argument as Object, intArgument = argument is int i ? i : 0 });
        }

        public void Invoke()
        {
            foreach (PersistentCall call in calls.ToArray())
            {
                System.Reflection.MethodInfo method = call.target.GetType().GetMethod(call.methodName);
                object[] arguments = method.GetParameters().Length == 0 ? null
                    : new[] { method.GetParameters()[0].ParameterType == typeof(int) ? call.intArgument : (object)call.objectArgument };
                try
                {
                    method.Invoke(call.target, arguments);
                }
                catch (System.Reflection.TargetInvocationException e)
                {
                    Engine.Report(e.InnerException);
                }
            }
            try
            {
                listeners?.Invoke();
            }
            catch (Exception e)
            {
                Engine.Report(e);
            }
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Behaviour
    {
        [SerializeField] float current;
        public UnityEvent onValueChanged = new UnityEvent();

        public float value
        {
            get { return current; }
            set
            {
                float clamped = Mathf.Clamp01(value);
                // The value is always clamped to 0..1 and the event gets no argument; Unity's
                // Slider clamps to its own minValue and maxValue and passes the new float to its
                // onValueChanged listeners.
                if (clamped != current)
                {
                    current = clamped;
                    onValueChanged.Invoke();
                }
            }
        }
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.EventSystems
{
    using UnityEngine.Events;

    // The pointer entering and leaving a UI element, wired by the scene as Unity's EventTrigger is.
    public class EventTrigger : Behaviour
    {
        public UnityEvent pointerEnter = new UnityEvent();
        public UnityEvent pointerExit = new UnityEvent();
    }
}

namespace UnityEngine.SocialPlatforms.Impl
{
    // PlayerStats.cs names this namespace in a `using` and calls nothing in it.
    internal class Unused
    {
    }
}

namespace TMPro
{
    using UnityEngine;

    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";

        public void SetText(string sourceText) => text = sourceText;
    }
}
