// Stands in for iTween (the Pixelplacement tweening library). A plain stand-in written from the
// game's calls: MoveTo slides an object to x, y after a delay and reports the end by SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class iTween
{
    public enum EaseType
    {
        linear,
        easeOutExpo,
        easeInBack
    }

    class Move
    {
        public GameObject target;
        public object x;
        public object y;
        public float delay;
        public float time;
        public float passed;
        public bool started;
        public Vector3 from;
        public EaseType ease;
        public string oncomplete;
        public GameObject oncompletetarget;
    }

    static readonly List<Move> moves = new List<Move>();

    static iTween()
    {
        EngineHost.OnFrame += Advance;
        EngineHost.OnReset += () => moves.Clear();
    }

    // Pairs of key, value.
    public static Hashtable Hash(params object[] args)
    {
        // Real iTween logs an error and returns null for an odd count of arguments; this stub
        // throws an ArgumentException instead.
        if (args.Length % 2 != 0)
        {
            throw new ArgumentException("iTween.Hash needs pairs of key, value");
        }
        Hashtable hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    // Replaces the object's running move.
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Stop(target);
        Move m = new Move();
        m.target = target;
        // Only x, y, delay, time, easetype, oncomplete and oncompletetarget are read; real iTween
        // also honours keys such as islocal, speed and looptype, which this stub ignores.
        m.x = args["x"];
        m.y = args["y"];
        m.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
        m.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        m.ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
        m.oncomplete = args["oncomplete"] as string;
        m.oncompletetarget = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : target;
        moves.Add(m);
    }

    public static void Stop(GameObject target)
    {
        moves.RemoveAll(m => ReferenceEquals(m.target, target));
    }

    static void Advance()
    {
        // A copy, as completion messages may start or stop moves.
        foreach (Move m in moves.ToArray())
        {
            if (!moves.Contains(m))
            {
                continue;
            }
            if (m.target == null)
            {
                moves.Remove(m);
                continue;
            }
            // An inactive object's iTween would not update: it waits, keeping its move.
            if (!m.target.activeInHierarchy)
            {
                continue;
            }
            float dt = Time.deltaTime;
            if (m.delay > 0f)
            {
                m.delay -= dt;
                if (m.delay > 0f)
                {
                    continue;
                }
                dt = -m.delay;
            }
            if (!m.started)
            {
                m.started = true;
                m.from = m.target.transform.position;
            }
            m.passed += dt;
            float ratio = m.time > 0f ? Math.Min(1f, m.passed / m.time) : 1f;
            float e = Ease(m.ease, ratio);
            float x = m.x != null ? Convert.ToSingle(m.x) : m.from.x;
            float y = m.y != null ? Convert.ToSingle(m.y) : m.from.y;
            m.target.transform.position = new Vector3(m.from.x + (x - m.from.x) * e, m.from.y + (y - m.from.y) * e, m.from.z);
            if (ratio >= 1f)
            {
                moves.Remove(m);
                if (m.oncomplete != null && m.oncompletetarget != null)
                {
                    m.oncompletetarget.SendMessage(m.oncomplete);
                }
            }
        }
    }

    static float Ease(EaseType ease, float t)
    {
        if (t >= 1f)
        {
            return 1f;
        }
        switch (ease)
        {
            case EaseType.easeOutExpo:
                return (float)(1 - Math.Pow(2, -10 * t));
            case EaseType.easeInBack:
                const float s = 1.70158f;
                return t * t * ((s + 1f) * t - s);
            default:
                return t;
        }
    }
}
