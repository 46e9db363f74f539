using System;
using System.Collections;

namespace SELDANIA {
    /// <summary>
    /// A coroutine that can be started on a CoroutineJobRunner and killed from outside. It tells
    /// whether it ran to its end (OnJobCompleted) or was killed first (OnJobKilled); one of the
    /// two is raised, once.
    /// </summary>
    public class CoroutineJob
    {
        public event Action OnJobCompleted;
        public event Action OnJobKilled;

        private IEnumerator routine;
        private bool running = false;
        private bool killed = false;

        public CoroutineJob(IEnumerator routine)
        {
            this.routine = routine;
        }

        public bool Running { get { return running; } }

        public void Start(CoroutineJobRunner runner)
        {
            if (!running && !killed)
            {
                running = true;
                runner.StartCoroutine(Run());
            }
        }

        /// <summary>
        /// Stops the job at its next step. Killing a job that is not running does nothing.
        /// </summary>
        public void Kill()
        {
            if (running)
            {
                running = false;
                killed = true;
                if (OnJobKilled != null)
                {
                    OnJobKilled();
                }
            }
        }

        private IEnumerator Run()
        {
            // Each value the routine yields (a WWW, a WaitForSeconds) is passed on to the runner,
            // so the routine waits exactly as it would if started directly.
            while (!killed && routine.MoveNext())
            {
                yield return routine.Current;
            }

            if (!killed)
            {
                running = false;
                if (OnJobCompleted != null)
                {
                    OnJobCompleted();
                }
            }
        }
    }
}
