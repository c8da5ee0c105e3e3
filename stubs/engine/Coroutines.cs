// Stand-in of Unity's engine (UnityEngine): coroutines and what they may yield.
// Only the members that the game calls are here; Host.Frame resumes them once a frame.
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction { }

    /// <summary>Waits in game time (Time.time).</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Waits while keepWaiting is true.</summary>
    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        object waiting;
        float resume_at;
        internal int last_frame = -1;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool ready
        {
            get
            {
                if (waiting is WaitForSeconds) return Time.time >= resume_at;
                if (waiting is CustomYieldInstruction) return !((CustomYieldInstruction)waiting).keepWaiting;
                if (waiting is Coroutine) return ((Coroutine)waiting).done;
                return true;
            }
        }

        /// <summary>Runs the routine to its next yield; an exception is logged and ends it.</summary>
        internal void step(int frame)
        {
            last_frame = frame;
            try
            {
                if (!routine.MoveNext()) { done = true; return; }
            }
            catch (System.Exception e)
            {
                UnityHost.Host.log_exception(e);
                done = true;
                return;
            }
            waiting = routine.Current;
            if (waiting is WaitForSeconds) resume_at = Time.time + ((WaitForSeconds)waiting).seconds;
            else if (waiting is IEnumerator) waiting = owner.StartCoroutine((IEnumerator)waiting);
        }
    }
}
