// Small working replacement of the iTween plug-in, written from its callers in this game: MoveTo (x, z),
// RotateAdd (y), ValueTo (from, to, onupdate) and MoveUpdate (x, z), all linear over "time". A tween is a
// component on the object it moves; when done it sends "oncomplete" with "oncompleteparams" to
// "oncompletetarget" (or its own object). "ignoretimescale" runs it on unscaled time.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }

    Hashtable args;
    Vector3 from, to;
    float elapsed, time;
    string kind;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    static float Get(Hashtable args, string key, float otherwise)
        => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;

    static Vector3 Position(Hashtable args, Vector3 p) => new Vector3(Get(args, "x", p.x), Get(args, "y", p.y), Get(args, "z", p.z));

    static Vector3 Lerp(Vector3 a, Vector3 b, float f) => new Vector3(a.x + (b.x - a.x) * f, a.y + (b.y - a.y) * f, a.z + (b.z - a.z) * f);

    public static void MoveTo(GameObject target, Hashtable args)
        => Launch(target, "move", args, target.transform.position, Position(args, target.transform.position));

    public static void RotateAdd(GameObject target, Hashtable args)
    {
        var r = target.transform.localEulerAngles;
        Launch(target, "rotate", args, r, new Vector3(r.x + Get(args, "x", 0), r.y + Get(args, "y", 0), r.z + Get(args, "z", 0)));
    }

    public static void ValueTo(GameObject target, Hashtable args)
        => Launch(target, "value", args, new Vector3(Get(args, "from", 0), 0, 0), new Vector3(Get(args, "to", 0), 0, 0));

    // Called every frame: moves a step of the way, the nearer the shorter the time.
    public static void MoveUpdate(GameObject target, Hashtable args)
    {
        var p = target.transform.position;
        target.transform.position = Lerp(p, Position(args, p), Math.Min(1f, Time.deltaTime / Get(args, "time", 1f)));
    }

    static void Launch(GameObject target, string kind, Hashtable args, Vector3 from, Vector3 to)
    {
        var tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.from = from;
        tween.to = to;
        tween.time = Get(args, "time", 1f);
    }

    void Update()
    {
        elapsed += args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"] ? Time.unscaledDeltaTime : Time.deltaTime;
        float f = time <= 0 ? 1f : Math.Min(1f, elapsed / time);
        var now = Lerp(from, to, f);
        if (kind == "move") transform.position = now;
        else if (kind == "rotate") transform.localEulerAngles = now;
        else if (args.ContainsKey("onupdate")) gameObject.SendMessage((string)args["onupdate"], now.x);
        if (f < 1f) return;
        Destroy(this);
        if (args.ContainsKey("oncomplete"))
            ((args["oncompletetarget"] as GameObject) ?? gameObject).SendMessage((string)args["oncomplete"], args["oncompleteparams"]);
    }
}
