/*
 * Provides a hidden runner that persists across scene loads, runs coroutines for static code and
 * drains a main-thread action queue each frame. UnityThread.Invoke and InvokeSync append under a
 * lock from any thread, and Update runs the queued actions on Unity's thread. Enabling or
 * disabling the runner discards pending actions.
 */
using UnityEngine;
using System.Collections;
using System.Threading;
using System.Collections.Generic;
public class StaticCoroutine : MonoBehaviour
{
    static StaticCoroutine instance = null;

    public static Coroutine StartStaticCoroutine(IEnumerator ienumrator)
    {
        // The runner is created lazily on first use, so this first call must be made on the main
        // thread.
        if (instance == null)
        {
            init();
        }
        return instance.StartCoroutine(ienumrator);
    }

    void OnEnable()
    {
        UnityThread.Clear();
    }

    void OnDisable()
    {
        UnityThread.Clear();
    }

    public static void init()
    {
        if (instance != null){ return; }
        var gameObject = new GameObject(typeof(StaticCoroutine).Name);
        instance = gameObject.AddComponent<StaticCoroutine>();

        // The runner and its coroutines survive scene loads.
        DontDestroyOnLoad(instance.gameObject);
        instance.gameObject.hideFlags = HideFlags.HideInHierarchy;
    }

    void Update()
    {
        UnityThread.Execute();
    }
}

public static class UnityThread
{
    private static List<System.Action> _queue = new List<System.Action>();
    private static List<System.Action> _toPass = new List<System.Action>();
    private static readonly object _lock = new object();

    public static void Init()
    {
        StaticCoroutine.init();
    }
    
    public static void Invoke(System.Action action)
    {
        lock (_lock)
        {
            _queue.Add(action);
        }
    }

    /// <summary>
    /// Blocks the caller until Update runs the action, so it must not be called on the thread that
    /// runs Update.
    /// </summary>
    public static void InvokeSync(System.Action action)
    {
        using (AutoResetEvent handle = new AutoResetEvent(false))
        {
            lock (_lock)
            {
                // The handle is set in finally, so the waiting thread is released even when the
                // action throws.
                _queue.Add(()=> { try { action.Invoke(); } catch (System.Exception e) { Debug.LogException(e); } finally { handle.Set(); } });
            }

            handle.WaitOne();
        }
    }

    private static List<System.Action> ClearActions()
    {
        lock (_lock)
        {
            if (_queue.Count == 0)
                return null;

            // After the swap, actions run outside the lock from the old list while new Invoke
            // calls fill the emptied one.
            SwapList(ref _queue, ref _toPass);
            _queue.Clear();
            return _toPass;
        }
    }

    public static void Execute()
    {
        var queue = ClearActions();
        if (queue == null)
            return;

        foreach (System.Action action in queue)
        {
            // An action that calls Invoke queues work for the next Update, not this pass.
            action();
        }
    }

    public static void Clear()
    {
        lock (_lock)
        {
            _queue.Clear();
            _toPass.Clear();
        }
    }

    private static void SwapList(ref List<System.Action> a, ref List<System.Action> b)
    {
        var swap = a;
        a = b;
        b = swap;
    }
}
