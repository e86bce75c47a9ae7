// Stand-in for the iTween asset: MoveTo and ScaleTo move or scale an object toward the given axes over
// "time" seconds (local or world, looping or once); Stop ends every tween.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutExpo }
    public enum LoopType { none, loop, pingPong }

    bool scaling, local;
    Vector3 from, to;
    float time, elapsed;
    EaseType ease;
    LoopType loop;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, false);
    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, args, true);

    public static void Stop()
    {
        foreach (iTween tween in FindObjectsOfType<iTween>()) Destroy(tween);
    }

    /// <summary>
    /// Only x, y, z, islocal, time, easetype and looptype are read; iTween keys such as delay or
    /// oncomplete do nothing here.
    /// </summary>
    static void Launch(GameObject target, Hashtable args, bool scaling)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.scaling = scaling;
        tween.local = scaling || args["islocal"] is true;
        tween.from = tween.Current;
        tween.to = new Vector3(Axis(args, "x", tween.from.x), Axis(args, "y", tween.from.y), Axis(args, "z", tween.from.z));
        tween.time = args["time"] is object t ? Convert.ToSingle(t) : 1;
        // With no easetype this stub eases linearly, whereas iTween defaults to easeOutExpo.
        tween.ease = args["easetype"] is EaseType e ? e : EaseType.linear;
        tween.loop = args["looptype"] is LoopType l ? l : LoopType.none;
    }

    static float Axis(Hashtable args, string key, float current) => args[key] is object v ? Convert.ToSingle(v) : current;

    Vector3 Current
    {
        get => scaling ? transform.localScale : local ? transform.localPosition : transform.position;
        set
        {
            if (scaling) transform.localScale = value;
            else if (local) transform.localPosition = value;
            else transform.position = value;
        }
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = time <= 0 ? 1 : Mathf.Clamp01(elapsed / time);
        Current = Vector3.Lerp(from, to, ease == EaseType.easeOutExpo ? 1 - Mathf.Pow(2, -10 * t) : t);
        if (t < 1) return;
        if (loop == LoopType.none) Destroy(this);
        else
        {
            elapsed = 0;
            if (loop == LoopType.pingPong) (from, to) = (to, from);
        }
    }
}
