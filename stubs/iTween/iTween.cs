// Stand-in for the iTween animation library: MoveBy and FadeTo run linearly on scaled time, then send "oncomplete".
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class iTween : MonoBehaviour
{
    private Vector3 moveAmount;
    private bool fades;
    private float targetAlpha;
    private float startAlpha;
    private float delay;
    private float time = 1f;
    private string onComplete;
    private GameObject onCompleteTarget;
    private float elapsed;
    private float done;
    private bool running;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    // Moves by "amount" (or "x", "y", "z") in the target's own space.
    public static void MoveBy(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, args);
        Vector3 amount = args.Contains("amount") ? (Vector3)args["amount"] : Vector3.zero;
        amount.x = Number(args, "x", amount.x);
        amount.y = Number(args, "y", amount.y);
        amount.z = Number(args, "z", amount.z);
        tween.moveAmount = amount;
    }

    // Fades the target's UI graphic to "alpha" (or "a").
    public static void FadeTo(GameObject target, Hashtable args)
    {
        iTween tween = Launch(target, args);
        tween.fades = true;
        tween.targetAlpha = Number(args, "alpha", Number(args, "a", 0f));
    }

    private static iTween Launch(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.delay = Number(args, "delay", 0f);
        tween.time = Number(args, "time", 1f);
        tween.onComplete = args["oncomplete"] as string;
        tween.onCompleteTarget = args["oncompletetarget"] as GameObject ?? target;
        return tween;
    }

    private static float Number(Hashtable args, string key, float fallback)
    {
        return args.Contains(key) ? Convert.ToSingle(args[key]) : fallback;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delay)
        {
            return;
        }
        Graphic graphic = GetComponent<Graphic>();
        if (!running)
        {
            running = true;
            startAlpha = graphic != null ? graphic.color.a : 1f;
        }
        // Progress is linear and any "easetype" is ignored, whereas real iTween eases by default
        // (easeOutExpo).
        float progress = time > 0f ? Mathf.Clamp01((elapsed - delay) / time) : 1f;
        transform.Translate(moveAmount * (progress - done));
        done = progress;
        if (fades && graphic != null)
        {
            Color color = graphic.color;
            color.a = Mathf.Lerp(startAlpha, targetAlpha, progress);
            graphic.color = color;
        }
        if (progress >= 1f)
        {
            Destroy(this);
            if (!string.IsNullOrEmpty(onComplete) && onCompleteTarget != null)
            {
                // Any "oncompleteparams" is ignored: the message goes out with no argument,
                // whereas iTween passes that value along.
                onCompleteTarget.SendMessage(onComplete);
            }
        }
    }
}
