// Engine stand-in: UnityEngine.AnimationCurve (Unity 4.x value type), real arithmetic.
namespace UnityEngine
{
    [System.Serializable]
    public class AnimationCurve
    {
        Keyframe[] m_Keys;

        public AnimationCurve() { m_Keys = new Keyframe[0]; }
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public Keyframe[] keys
        {
            get => (Keyframe[])m_Keys.Clone();
            set
            {
                m_Keys = value == null ? new Keyframe[0] : (Keyframe[])value.Clone();
                System.Array.Sort(m_Keys, (p, q) => p.time.CompareTo(q.time));
            }
        }

        public int length => m_Keys.Length;

        public int AddKey(float time, float value)
        {
            int i = 0;
            while (i < m_Keys.Length && m_Keys[i].time < time) i++;
            if (i < m_Keys.Length && m_Keys[i].time == time) return -1;
            Keyframe[] k = new Keyframe[m_Keys.Length + 1];
            System.Array.Copy(m_Keys, 0, k, 0, i);
            System.Array.Copy(m_Keys, i, k, i + 1, m_Keys.Length - i);
            k[i] = new Keyframe(time, value);
            m_Keys = k;
            // Smooth (Unity "auto") tangent for the new key: average of slopes to its neighbours.
            if (k.Length >= 2)
            {
                float slope;
                if (i == 0) slope = Slope(k[0], k[1]);
                else if (i == k.Length - 1) slope = Slope(k[i - 1], k[i]);
                else slope = 0.5f * (Slope(k[i - 1], k[i]) + Slope(k[i], k[i + 1]));
                k[i].inTangent = slope;
                k[i].outTangent = slope;
            }
            return i;
        }

        static float Slope(Keyframe a, Keyframe b)
        {
            float dt = b.time - a.time;
            return dt != 0f ? (b.value - a.value) / dt : 0f;
        }

        public float Evaluate(float time)
        {
            Keyframe[] k = m_Keys;
            if (k.Length == 0) return 0f;
            if (time <= k[0].time) return k[0].value;
            if (time >= k[k.Length - 1].time) return k[k.Length - 1].value;
            int i = 0;
            while (time >= k[i + 1].time) i++;
            Keyframe a = k[i], b = k[i + 1];
            if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
            float dt = b.time - a.time, s = (time - a.time) / dt, s2 = s * s, s3 = s2 * s;
            return (2f * s3 - 3f * s2 + 1f) * a.value + (s3 - 2f * s2 + s) * dt * a.outTangent
                 + (-2f * s3 + 3f * s2) * b.value + (s3 - s2) * dt * b.inTangent;
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float t = (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, t), new Keyframe(timeEnd, valueEnd, t, 0f));
        }

        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
            => new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, 0f), new Keyframe(timeEnd, valueEnd, 0f, 0f));
    }
}
