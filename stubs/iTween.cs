// Stand-in for the iTween plugin: MoveTo and ValueTo as a component on the target that tweens
// linearly each frame and sends onupdate / oncomplete to it; Stop removes them.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Each call adds one iTween component that waits for the delay, interpolates linearly until the
/// time runs out, then removes itself and sends oncomplete. Any easetype is ignored, unlike iTween,
/// whose default easing is not linear.
/// </summary>
public class iTween : MonoBehaviour
{
    Hashtable args;
    bool isMove, begun;
    Vector3 from;
    float start;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Add(target, args, true);
    public static void ValueTo(GameObject target, Hashtable args) => Add(target, args, false);

    public static void Stop(GameObject target)
    {
        foreach (iTween t in target.GetComponents<iTween>())
        {
            t.enabled = false;
            Destroy(t);
        }
    }

    static void Add(GameObject target, Hashtable args, bool isMove)
    {
        iTween t = target.AddComponent<iTween>();
        t.args = args;
        t.isMove = isMove;
        t.start = Time.time + Number("delay", args);
    }

    static float Number(string key, Hashtable args) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : 0;

    void Update()
    {
        if (Time.time < start)
            return;
        bool local = args.ContainsKey("islocal") && (bool)args["islocal"];
        if (!begun)
            from = local ? transform.localPosition : transform.position;
        begun = true;
        float time = Number("time", args);
        float t = time <= 0 ? 1 : Math.Min(1, (Time.time - start) / time);
        if (isMove && local)
            transform.localPosition = from + ((Vector3)args["position"] - from) * t;
        else if (isMove)
            transform.position = from + ((Vector3)args["position"] - from) * t;
        else if (args.ContainsKey("onupdate"))
            gameObject.SendMessage((string)args["onupdate"], Number("from", args) + (Number("to", args) - Number("from", args)) * t);
        if (t < 1)
            return;
        enabled = false;
        Destroy(this);
        if (args.ContainsKey("oncomplete"))
            gameObject.SendMessage((string)args["oncomplete"]);
    }
}
