// Stand-in for the iTween plugin (third-party tweening asset): only the members the game calls, with real tweening over frames.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only these seven ease types exist here, fewer than iTween offers; linear takes Ease's
    /// default branch and gives the fraction unchanged.
    /// </summary>
    public enum EaseType { linear, easeInSine, easeOutSine, easeInOutSine, easeOutCubic, easeOutExpo, easeInElastic }

    // Read and written by callers (Camera_Controller pauses tweens by hand).
    public bool isRunning;
    public bool isPaused;

    enum Kind { Value, MoveTo, MoveAdd, MoveFrom, Rotate, Scale, Shake }

    Kind kind;
    Hashtable args = new Hashtable();
    float time = 1f, delay, waited, elapsed, lastReal, lastEase;
    EaseType ease = EaseType.easeOutExpo;
    bool ignoreTimeScale, isLocal, started, done;
    string onUpdate, onComplete;
    float fromF, toF;
    float[] from = new float[3], to = new float[3], end = new float[3];
    bool[] mask = new bool[3];
    Vector3[] path, ctrl;

    /// <summary>
    /// An odd trailing argument is dropped and the pairs before it are kept, whereas iTween's Hash
    /// logs an error and returns null when the count is odd.
    /// </summary>
    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value); }
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveTo); }
    public static void MoveAdd(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveAdd); }
    public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveFrom); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }
    public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, Kind.Shake); }

    // Stops and removes every iTween on the object.
    public static void Stop(GameObject target)
    {
        if (target == null) return;
        foreach (var t in target.GetComponents<iTween>())
        {
            if (t == null || t.done) continue;
            t.done = true;
            t.isRunning = false;
            Destroy(t);
        }
    }

    static void Launch(GameObject target, Hashtable args, Kind kind)
    {
        if (target == null || args == null) return;
        target.AddComponent<iTween>().Init(kind, args);
    }

    /// <summary>
    /// Keys such as looptype, speed, onstart, oncompletetarget, onupdatetarget and oncompleteparams
    /// are ignored here, unlike in iTween, so each tween plays once over its time and its callbacks
    /// reach only this object, with no parameters.
    /// </summary>
    void Init(Kind k, Hashtable raw)
    {
        kind = k;
        foreach (DictionaryEntry e in raw)
            args[e.Key is string s ? s.ToLowerInvariant() : e.Key] = e.Value;
        time = F("time", 1f);
        delay = F("delay", 0f);
        object et = args["easetype"];
        if (et is EaseType) ease = (EaseType)et;
        else if (et is string && System.Enum.TryParse((string)et, out EaseType parsed)) ease = parsed;
        ignoreTimeScale = args["ignoretimescale"] is bool && (bool)args["ignoretimescale"];
        isLocal = args["islocal"] is bool && (bool)args["islocal"];
        onUpdate = args["onupdate"] as string;
        onComplete = args["oncomplete"] as string;
        lastReal = Time.realtimeSinceStartup;

        if (kind == Kind.Value) { fromF = F("from", 0f); toF = F("to", 0f); return; }

        // Target values per axis: a vector key first, then x/y/z; axes not given are left alone.
        string vecKey = kind == Kind.Scale ? "scale" : kind == Kind.Rotate ? "rotation"
            : kind == Kind.MoveAdd || kind == Kind.Shake ? "amount" : "position";
        if (args[vecKey] is Vector3)
        {
            Vector3 v = (Vector3)args[vecKey];
            end = A(v);
            mask[0] = mask[1] = mask[2] = true;
        }
        string[] keys = { "x", "y", "z" };
        for (int i = 0; i < 3; i++)
            if (args.ContainsKey(keys[i])) { end[i] = F(keys[i], 0f); mask[i] = true; }
        to = (float[])end.Clone();

        if (kind == Kind.MoveTo && args["path"] is Vector3[])
        {
            var p = (Vector3[])args["path"];
            if (p.Length == 1) { end = A(p[0]); to = A(p[0]); mask[0] = mask[1] = mask[2] = true; }
            else if (p.Length > 1) path = p;
        }
        else if (kind == Kind.MoveFrom)
        {
            // Jump to the given values now, then tween back to where the object was.
            float[] cur = A(Get());
            for (int i = 0; i < 3; i++)
            {
                from[i] = mask[i] ? end[i] : cur[i];
                end[i] = to[i] = cur[i];
            }
            Set(V(from));
        }
    }

    void Update()
    {
        float now = Time.realtimeSinceStartup, real = now - lastReal;
        lastReal = now;
        if (done || isPaused || (started && !isRunning)) return;
        float dt = ignoreTimeScale ? real : Time.deltaTime;
        if (!started)
        {
            waited += dt;
            if (waited < delay) return;
            started = isRunning = true;
            Begin();
            dt = waited - delay;
        }
        elapsed += dt;
        if (elapsed >= time) Finish();
        else Apply(Ease(ease, elapsed / time), false);
    }

    // Captures start values once the delay has passed.
    void Begin()
    {
        if (path != null)
        {
            // As iTween does by default ("movetopath"), the path starts from where the object is.
            Vector3 at = Get();
            if (at != path[0])
            {
                var p = new Vector3[path.Length + 1];
                p[0] = at;
                path.CopyTo(p, 1);
                path = p;
            }
            ctrl = Controls(path);
            return;
        }
        if (kind == Kind.Value || kind == Kind.MoveFrom) return;
        from = A(Get());
        if (kind != Kind.Rotate) return;
        for (int i = 0; i < 3; i++)
            if (mask[i]) to[i] = from[i] + (((end[i] - from[i]) % 360f + 540f) % 360f - 180f);
    }

    void Finish()
    {
        Apply(1f, true);
        if (done) return;
        done = true;
        isRunning = false;
        if (onComplete != null) gameObject.SendMessage(onComplete, SendMessageOptions.DontRequireReceiver);
        Destroy(this);
    }

    void Apply(float e, bool final)
    {
        switch (kind)
        {
            case Kind.Value:
                float v = final ? toF : fromF + (toF - fromF) * e;
                if (onUpdate != null) gameObject.SendMessage(onUpdate, v, SendMessageOptions.DontRequireReceiver);
                return;
            case Kind.MoveAdd:
                // Applied as a delta each frame, so it adds to whatever else moves the object.
                Set(Get() + V(end) * (e - lastEase));
                lastEase = e;
                return;
            case Kind.Shake:
                float k = 1f - elapsed / time;
                var s = (float[])from.Clone();
                if (!final)
                    for (int i = 0; i < 3; i++) s[i] += UnityEngine.Random.Range(-end[i], end[i]) * k;
                Set(V(s));
                return;
        }
        if (path != null) { Set(final ? path[path.Length - 1] : Interp(ctrl, e)); return; }
        float[] c = A(Get());
        for (int i = 0; i < 3; i++)
            if (mask[i]) c[i] = final ? end[i] : from[i] + (to[i] - from[i]) * e;
        Set(V(c));
    }

    Vector3 Get()
    {
        Transform t = transform;
        if (kind == Kind.Scale) return t.localScale;
        if (kind == Kind.Rotate) return isLocal ? t.localEulerAngles : t.eulerAngles;
        return isLocal ? t.localPosition : t.position;
    }

    void Set(Vector3 v)
    {
        Transform t = transform;
        if (kind == Kind.Scale) t.localScale = v;
        else if (kind == Kind.Rotate) { if (isLocal) t.localEulerAngles = v; else t.eulerAngles = v; }
        else if (isLocal) t.localPosition = v;
        else t.position = v;
    }

    float F(string key, float def)
    {
        object o = args[key];
        return o == null ? def : System.Convert.ToSingle(o);
    }

    static float[] A(Vector3 v) { return new[] { v.x, v.y, v.z }; }
    static Vector3 V(float[] a) { return new Vector3(a[0], a[1], a[2]); }

    // Catmull-Rom control points: the nodes plus one extrapolated point at each end (wrapped if the path is closed).
    static Vector3[] Controls(Vector3[] p)
    {
        int n = p.Length;
        var c = new Vector3[n + 2];
        for (int i = 0; i < n; i++) c[i + 1] = p[i];
        if (n > 2 && p[0] == p[n - 1]) { c[0] = p[n - 2]; c[n + 1] = p[1]; }
        else { c[0] = p[0] + (p[0] - p[1]); c[n + 1] = p[n - 1] + (p[n - 1] - p[n - 2]); }
        return c;
    }

    static Vector3 Interp(Vector3[] c, float t)
    {
        int sections = c.Length - 3;
        int cur = (int)Mathf.Floor(t * sections);
        if (cur > sections - 1) cur = sections - 1;
        if (cur < 0) cur = 0;
        float u = t * sections - cur;
        Vector3 a = c[cur], b = c[cur + 1], d = c[cur + 2], e = c[cur + 3];
        return ((a * -1f + b * 3f - d * 3f + e) * (u * u * u)
              + (a * 2f - b * 5f + d * 4f - e) * (u * u)
              + (d - a) * u
              + b * 2f) * 0.5f;
    }

    static float Ease(EaseType type, float t)
    {
        switch (type)
        {
            case EaseType.easeInSine: return 1f - Mathf.Cos(t * Mathf.PI * 0.5f);
            case EaseType.easeOutSine: return Mathf.Sin(t * Mathf.PI * 0.5f);
            case EaseType.easeInOutSine: return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
            case EaseType.easeOutCubic: t -= 1f; return t * t * t + 1f;
            case EaseType.easeOutExpo: return 1f - Mathf.Pow(2f, -10f * t);
            case EaseType.easeInElastic:
                if (t <= 0f) return 0f;
                if (t >= 1f) return 1f;
                const float p = 0.3f, s = p / 4f;
                t -= 1f;
                return -(Mathf.Pow(2f, 10f * t) * Mathf.Sin((t - s) * (2f * Mathf.PI) / p));
            default: return t;
        }
    }
}
