// Stands in for the Unity engine: Animation (timed clips and a queue), Animator (states) and AnimationCurve.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        public string playing;
        public float clipLength = 0.5f;
        [NonSerialized] float elapsed;
        [NonSerialized] readonly Queue<string> queued = new Queue<string>();

        public bool Play(string animation)
        {
            queued.Clear();
            playing = animation;
            elapsed = 0;
            return true;
        }

        public void CrossFade(string animation, float fadeLength = 0.3f) => Play(animation);
        public void PlayQueued(string animation) { if (playing == null) Play(animation); else queued.Enqueue(animation); }
        public bool IsPlaying(string name) => playing != null && playing == name;

        // A clip that ends hands over to the next queued one; with none queued the animation stops.
        internal void Advance(float deltaTime)
        {
            if (playing == null) return;
            elapsed += deltaTime;
            while (playing != null && elapsed >= clipLength)
            {
                elapsed -= clipLength;
                playing = queued.Count > 0 ? queued.Dequeue() : null;
            }
        }
    }

    public class Animator : Behaviour
    {
        public string state;

        public void Play(string stateName) => state = stateName;
        public void CrossFade(string stateName, float normalizedTransitionDuration) => state = stateName;
    }

    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;

        public Keyframe(float time, float value) : this(time, value, 0, 0) { }
        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }
    }

    [Serializable]
    public class AnimationCurve
    {
        Keyframe[] m_Keys;

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public Keyframe[] keys
        {
            get => (Keyframe[])m_Keys.Clone();
            set { m_Keys = (Keyframe[])value.Clone(); Array.Sort(m_Keys, (a, b) => a.time.CompareTo(b.time)); }
        }

        public int length => m_Keys.Length;

        // Hermite between the keys around time, using their tangents; held at the end values outside.
        public float Evaluate(float time)
        {
            int n = m_Keys.Length;
            if (n == 0) return 0;
            if (time <= m_Keys[0].time) return m_Keys[0].value;
            if (time >= m_Keys[n - 1].time) return m_Keys[n - 1].value;
            int i = 1;
            while (m_Keys[i].time < time) i++;
            Keyframe a = m_Keys[i - 1], b = m_Keys[i];
            float d = b.time - a.time, s = (time - a.time) / d, s2 = s * s, s3 = s2 * s;
            return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * d * a.outTangent
                + (3 * s2 - 2 * s3) * b.value + (s3 - s2) * d * b.inTangent;
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float slope = (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, slope, slope), new Keyframe(timeEnd, valueEnd, slope, slope));
        }

        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd) =>
            new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
    }
}
