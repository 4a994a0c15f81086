// The engine stand-in's own frame loop (not Unity API): time, Update/FixedUpdate/LateUpdate, invokes, coroutines, input and messages; and the stand-in for Unity's Time (UnityEngine).
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
  public static class EngineLoop
  {
    private sealed class Invocation
    {
      public MonoBehaviour target;
      public string method;
      public double due;
      public float repeat;
    }

    internal static double s_time;
    private static int s_frame;
    private static readonly List<GameObject> s_scene = new List<GameObject>();
    private static readonly List<Behaviour> s_behaviours = new List<Behaviour>();
    private static readonly List<Invocation> s_invokes = new List<Invocation>();
    private static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
    private static readonly ConcurrentDictionary<(Type, string, int), MethodInfo> s_methods = new ConcurrentDictionary<(Type, string, int), MethodInfo>();

    // Every asset: prefab GameObjects made by CreatePrefab and the non-GameObject assets of bundles.
    internal static readonly List<Object> Assets = new List<Object>();

    // Run after LateUpdate each step (UI mesh rebuilds and the like).
    internal static event Action LateStep;

    // ---- time ----

    public static void Step(float dt)
    {
      Time.deltaTime = dt;
      s_time += dt;
      s_frame++;
      s_scene.RemoveAll(go =>
      {
        bool gone = go.m_destroyed || go.m_isAsset;
        if (gone)
        {
          go.m_inSceneList = false;
        }
        return gone;
      });
      s_behaviours.RemoveAll(b =>
      {
        bool gone = b.m_destroyed || b.m_gameObject is null || b.m_gameObject.m_isAsset;
        if (gone)
        {
          b.m_inLoopList = false;
        }
        return gone;
      });

      Behaviour[] list = s_behaviours.ToArray();
      foreach (Behaviour b in list)
      {
        if (IsLive(b) && !b.m_started)
        {
          b.m_started = true;
          Call(b, "Start");
        }
      }
      CallStarted(list, "Update");
      // Here FixedUpdate runs exactly once per step and after Update. Unity runs it zero or more
      // times per frame, before Update.
      CallStarted(list, "FixedUpdate");
      CallStarted(list, "LateUpdate");
      RunInvokes();
      // Coroutines resume here after LateUpdate and the invokes. Unity resumes yield-null and
      // WaitForSeconds coroutines after Update and before LateUpdate.
      RunCoroutines();
      try
      {
        LateStep?.Invoke();
      }
      catch (Exception e)
      {
        Debug.LogException(e);
      }
      Input.EndFrame();
    }

    public static void Run(float seconds, float step = 0.05f)
    {
      if (step <= 0f)
      {
        throw new ArgumentOutOfRangeException(nameof(step));
      }
      double remaining = seconds;
      while (remaining > 1e-6)
      {
        float s = (float)Math.Min(step, remaining);
        Step(s);
        remaining -= s;
      }
    }

    private static bool IsLive(Behaviour b)
    {
      return !b.m_destroyed && b.m_live && b.m_gameObject is not null && !b.m_gameObject.m_isAsset;
    }

    private static void CallStarted(Behaviour[] list, string message)
    {
      foreach (Behaviour b in list)
      {
        if (IsLive(b) && b.m_started)
        {
          Call(b, message);
        }
      }
    }

    // ---- input ----

    public static void PressKey(KeyCode key)
    {
      Input.s_down.Add(key);
      Input.s_held.Add(key);
    }

    public static void ReleaseKey(KeyCode key)
    {
      Input.s_held.Remove(key);
    }

    public static void Scroll(float notches)
    {
      Input.s_scroll = new Vector2(0f, notches);
    }

    // ---- messages ----

    // Calls message(argument) (or message()) on every behaviour of an active target that declares it.
    public static void Send(GameObject target, string message, object argument = null)
    {
      if (target == null || !target.activeInHierarchy || target.m_isAsset)
      {
        return;
      }
      foreach (Component c in target.m_components.ToArray())
      {
        if (c is Behaviour b && !b.m_destroyed && b.m_awoken)
        {
          MethodInfo m = FindMessage(b.GetType(), message, 1);
          if (m != null && (argument == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(argument)))
          {
            Invoke(b, m, new[] { argument });
          }
          else if ((m = FindMessage(b.GetType(), message, 0)) != null)
          {
            Invoke(b, m, null);
          }
        }
      }
    }

    // ---- scenes and assets ----

    public static void LoadScene(string name)
    {
      SceneManager.SetActive(name);
    }

    // A GameObject asset: not in the scene; its behaviours get no lifecycle until it is instantiated.
    public static GameObject CreatePrefab(string name)
    {
      var go = new GameObject(name, true);
      Assets.Add(go);
      return go;
    }

    // ---- registry ----

    internal static void RegisterGameObject(GameObject go)
    {
      if (!go.m_inSceneList)
      {
        go.m_inSceneList = true;
        s_scene.Add(go);
      }
      foreach (Component c in go.m_components)
      {
        if (c is Behaviour b)
        {
          RegisterBehaviour(b);
        }
      }
    }

    internal static void RegisterBehaviour(Behaviour b)
    {
      if (!b.m_inLoopList)
      {
        b.m_inLoopList = true;
        s_behaviours.Add(b);
      }
    }

    // The live, active scene objects of a type (GameObjects or components).
    internal static IEnumerable<T> SceneObjects<T>() where T : Object
    {
      foreach (GameObject go in s_scene.ToArray())
      {
        if (go.m_destroyed || go.m_isAsset || !go.activeInHierarchy)
        {
          continue;
        }
        if (go is T asT)
        {
          yield return asT;
          continue;
        }
        foreach (Component c in go.m_components.ToArray())
        {
          if (!c.m_destroyed && c is T t)
          {
            yield return t;
          }
        }
      }
    }

    // ---- message calls ----

    internal static MethodInfo FindMessage(Type type, string name, int argCount)
    {
      return s_methods.GetOrAdd((type, name, argCount), key =>
      {
        for (Type t = key.Item1; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour); t = t.BaseType)
        {
          foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
          {
            if (m.Name == key.Item2 && m.GetParameters().Length == key.Item3 && !m.IsGenericMethodDefinition)
            {
              return m;
            }
          }
        }
        return null;
      });
    }

    internal static void Call(Behaviour b, string message)
    {
      MethodInfo m = FindMessage(b.GetType(), message, 0);
      if (m != null)
      {
        Invoke(b, m, null);
      }
    }

    private static void Invoke(object target, MethodInfo m, object[] args)
    {
      try
      {
        m.Invoke(target, args);
      }
      catch (TargetInvocationException e)
      {
        Debug.LogException(e.InnerException ?? e);
      }
      catch (Exception e)
      {
        Debug.LogException(e);
      }
    }

    // ---- invokes ----

    internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
    {
      s_invokes.Add(new Invocation { target = target, method = method, due = s_time + time, repeat = repeat });
    }

    internal static void CancelInvokes(Behaviour target)
    {
      s_invokes.RemoveAll(i => ReferenceEquals(i.target, target));
    }

    private static void RunInvokes()
    {
      foreach (Invocation inv in s_invokes.ToArray())
      {
        int guard = 0;
        while (s_invokes.Contains(inv) && inv.due <= s_time + 1e-6 && guard++ < 100000)
        {
          if (inv.target.m_destroyed)
          {
            s_invokes.Remove(inv);
            break;
          }
          // Each pass moves the due time on by the repeat, so a repeat shorter than the step fires
          // several times in one step. For example, with due 0, repeat 0.02 and a 0.05 step, the
          // method fires at 0, 0.02 and 0.04. A repeat of zero or less waits one step instead,
          // with a floor of 1 ms.
          inv.due += inv.repeat > 0f ? inv.repeat : Math.Max(Time.deltaTime, 1e-3);
          MethodInfo m = FindMessage(inv.target.GetType(), inv.method, 0);
          if (m == null)
          {
            Debug.LogError("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.method + " couldn't be called.");
            s_invokes.Remove(inv);
            break;
          }
          Invoke(inv.target, m, null);
        }
      }
    }

    // ---- coroutines ----

    internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
    {
      if (routine == null)
      {
        throw new NullReferenceException("routine is null");
      }
      if (owner.m_destroyed || owner.m_gameObject.m_isAsset || !owner.m_gameObject.activeInHierarchy)
      {
        Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
        return null;
      }
      var c = new Coroutine { m_owner = owner, m_routine = routine };
      s_coroutines.Add(c);
      Advance(c);
      return c;
    }

    internal static void StopCoroutines(Behaviour owner)
    {
      foreach (Coroutine c in s_coroutines)
      {
        if (ReferenceEquals(c.m_owner, owner))
        {
          c.m_done = true;
        }
      }
    }

    private static void RunCoroutines()
    {
      foreach (Coroutine c in s_coroutines.ToArray())
      {
        if (c.m_done)
        {
          continue;
        }
        if (c.m_owner.m_destroyed || !c.m_owner.m_gameObject.activeInHierarchy)
        {
          c.m_done = true;
          continue;
        }
        if (c.m_frame == s_frame || s_time + 1e-6 < c.m_waitUntil)
        {
          continue;
        }
        Advance(c);
      }
      s_coroutines.RemoveAll(c => c.m_done);
    }

    // Runs the coroutine until its next yield: WaitForSeconds waits that long, anything else (null) one step.
    private static void Advance(Coroutine c)
    {
      c.m_frame = s_frame;
      c.m_waitUntil = 0;
      bool more;
      try
      {
        more = c.m_routine.MoveNext();
      }
      catch (Exception e)
      {
        Debug.LogException(e);
        c.m_done = true;
        return;
      }
      if (!more)
      {
        c.m_done = true;
      }
      else if (c.m_routine.Current is WaitForSeconds w)
      {
        c.m_waitUntil = s_time + w.m_Seconds;
      }
    }

  }

  public static class Time
  {
    public static float time => (float)EngineLoop.s_time;

    public static float deltaTime { get; internal set; }

    // The loop runs FixedUpdate once a step, so the fixed step is the step.
    public static float fixedDeltaTime => deltaTime;
  }
}
