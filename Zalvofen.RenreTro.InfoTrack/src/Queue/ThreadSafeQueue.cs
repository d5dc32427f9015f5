/*
 * Wraps the non-generic Queue so that Clear, Close, Dequeue and Enqueue each run while holding a
 * lock on SyncRoot. Enqueue pulses one thread waiting on SyncRoot after adding an item, and Close
 * marks the queue shut, empties it and pulses all waiting threads. Dequeue returns null both on an
 * empty queue and after Close, so a null result cannot be told apart from a queued null item.
 */
using System.Collections;
using System.Threading;

namespace Zalvofen.RenreTro.InfoTrack.Queue
{
    /// <summary>
    /// The implementaion of Thread safe version of System.Collections.Queue
    /// </summary>
    internal class ThreadSafeQueue : System.Collections.Queue
    {
        /// <summary>
        /// Set true by every constructor and cleared only by Close; nothing sets it back, so items
        /// enqueued after Close are kept but never dequeued.
        /// </summary>
        bool open;

        public ThreadSafeQueue(ICollection col)
            : base(col)
        {
            open = true;
        }

        public ThreadSafeQueue(int capacity, float growFactor)
            : base(capacity, growFactor)
        {
            open = true;
        }

        public ThreadSafeQueue(int capacity)
            : base(capacity)
        {
            open = true;
        }

        public ThreadSafeQueue()
            : base()
        {
            open = true;
        }

        ~ThreadSafeQueue()
        {
            Close();
        }

        public override void Clear()
        {
            lock (SyncRoot)
                base.Clear();
        }

        public void Close()
        {
            lock (SyncRoot)
            {
                open = false;
                base.Clear();
                Monitor.PulseAll(SyncRoot);
            }
        }

        public override object Dequeue()
        {
            lock (SyncRoot)
            {
                if (open && Count > 0)
                    return base.Dequeue();
                else
                    return null;
            }
        }

        public override void Enqueue(object obj)
        {
            lock (SyncRoot)
            {
                base.Enqueue(obj);
                Monitor.Pulse(SyncRoot);
            }
        }
    }
}
