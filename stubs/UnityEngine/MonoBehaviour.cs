// Stand-in for UnityEngine.MonoBehaviour with Invoke / InvokeRepeating on scaled time and
// coroutines with the yield instructions the game uses (null, WaitForSeconds, WaitForEndOfFrame,
// a nested enumerator or coroutine, an AsyncOperation).
using System.Collections;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            Engine.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke() { Engine.CancelInvokes(this, null); }

        public void CancelInvoke(string methodName) { Engine.CancelInvokes(this, methodName); }

        public bool IsInvoking() { return Engine.IsInvoking(this, null); }

        public bool IsInvoking(string methodName) { return Engine.IsInvoking(this, methodName); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            Engine.StartCoroutine(co);
            return co;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            var routine = Engine.Call(this, methodName) as IEnumerator;
            return routine == null ? null : StartCoroutine(routine);
        }

        public void StopAllCoroutines() { Engine.StopCoroutines(this); }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done, atEndOfFrame;
        internal int resumeFrame;
        internal float resumeTime;
        internal object waitOn;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool Ready
        {
            get
            {
                if (Time.frameCount < resumeFrame || Time.time < resumeTime) return false;
                if (waitOn is Coroutine c) return c.done;
                if (waitOn is AsyncOperation op) return op.isDone;
                return true;
            }
        }

        /// <summary>Runs the routine up to its next yield.</summary>
        internal void Step()
        {
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (System.Exception e)
                {
                    Debug.LogException(e);
                    done = true;
                    return;
                }
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count == 0) done = true;
                    continue;
                }
                object y = top.Current;
                waitOn = null;
                atEndOfFrame = false;
                resumeTime = 0f;
                resumeFrame = Time.frameCount + 1;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                if (y is WaitForSeconds w) { resumeTime = Time.time + w.seconds; resumeFrame = 0; }
                else if (y is WaitForEndOfFrame) { atEndOfFrame = true; resumeFrame = 0; }
                else if (y is Coroutine || y is AsyncOperation) waitOn = y;
                return;
            }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        /// <summary>
        /// A plain field that nothing shown here reads. In Unity, false holds a scene load at
        /// progress 0.9, with isDone false, until it is set back to true.
        /// </summary>
        public bool allowSceneActivation = true;
    }
}
