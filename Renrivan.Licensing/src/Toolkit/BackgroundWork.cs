/*
 * Runs an action on the thread pool; if the action throws, the error is rethrown as a
 * BackgroundException on the synchronization context captured when this instance was created.
 */
using System;
using System.Threading;

namespace Renrivan.Licensing.Toolkit
{
    public class BackgroundWork
    {
        SynchronizationContext _context;

        public BackgroundWork()
        {
            _context = SynchronizationContext.Current;
            
            // With no UI context, the default context posts to the thread pool, so the failure is
            // thrown there, where it goes unhandled.
            if (_context == null)
            {
                _context = new SynchronizationContext();
            }
        }
        
        public void DoWork(Action work)
        {
            ThreadPool.QueueUserWorkItem(DoWorkInternal, work);
        }

        void DoWorkInternal(object state)
        {
            var work = (Action)state;
            
            try
            {
                work();
            }
            catch (Exception error)
            {
                _context.Post(WorkFailed, error);
            }
        }

        void WorkFailed(object state)
        {
            throw new BackgroundException((Exception)state);
        }
    }
}
