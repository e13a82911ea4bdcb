// Stand-in for the iTween library: Hash, MoveBy and RotateBy for the keys the samples pass
// (x, easeType easeInOutExpo or easeInOutBack, loopType pingPong, delay), over iTween's
// default time of 1 s; RotateBy's amounts count whole turns.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 amount;
    bool rotate, pingPong;
    string easeType;
    float delay, elapsed;
    Vector3 startPosition;
    Quaternion startRotation;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveBy(GameObject target, Hashtable args) => Launch(target, args, false);

    public static void RotateBy(GameObject target, Hashtable args) => Launch(target, args, true);

    static void Launch(GameObject target, Hashtable args, bool rotate)
    {
        float Value(string key) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : 0;
        iTween tween = target.AddComponent<iTween>();
        tween.rotate = rotate;
        tween.amount = new Vector3(Value("x"), Value("y"), Value("z")) * (rotate ? 360 : 1);
        tween.easeType = args["easeType"] as string;
        tween.pingPong = "pingPong".Equals(args["loopType"]);
        tween.delay = Value("delay");
    }

    void Start()
    {
        startPosition = transform.localPosition;
        startRotation = transform.localRotation;
    }

    /// <summary>
    /// Real iTween removes its component when a tween ends, but here the component stays and keeps
    /// setting the transform every frame.
    /// </summary>
    void Update()
    {
        if (delay > 0)
        {
            delay -= Time.deltaTime;
            return;
        }
        elapsed += Time.deltaTime;
        // A ping-pong runs the tween forward in one second and back in the next.
        float percent = pingPong ? 1 - Math.Abs(elapsed % 2 - 1) : Mathf.Clamp01(elapsed);
        float eased = Ease(percent);
        if (rotate)
            transform.localRotation = startRotation * Quaternion.Euler(amount * eased);
        else
            transform.localPosition = startPosition + amount * eased;
    }

    float Ease(float t)
    {
        float v = t * 2;
        switch (easeType)
        {
            case "easeInOutExpo":
                return v < 1 ? 0.5f * (float)Math.Pow(2, 10 * (v - 1)) : 0.5f * (2 - (float)Math.Pow(2, -10 * (v - 1)));
            case "easeInOutBack":
                const float s = 1.70158f * 1.525f;
                if (v < 1)
                    return 0.5f * (v * v * ((s + 1) * v - s));
                v -= 2;
                return 0.5f * (v * v * ((s + 1) * v + s) + 2);
            // With no ease type the stub moves linearly, whereas iTween's default ease is
            // easeOutExpo.
            default:
                return t;
        }
    }
}
