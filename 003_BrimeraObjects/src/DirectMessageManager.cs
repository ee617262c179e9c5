/*
 * Provides a single shared first-in-first-out queue of messages. Enqueue, Peek, Dequeue and
 * Contains all serialize access on one private lock object. Every Enqueue raises MessageAdded so
 * listeners can drain the queue.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Brimera.Objects
{
    public class DirectMessageManager
    {
        public event EventHandler MessageAdded;
        protected void NotifyMessageAdded()
        {
            if (this.MessageAdded != null)
            {
                this.MessageAdded(this, new EventArgs());
            }
        }

        private object lockObject = new object();

        /// <summary>
        /// This is the only instance, because the constructor is private. It is exposed as a public
        /// static field.
        /// </summary>
        public static DirectMessageManager Instance = new DirectMessageManager();

        private Queue<Message> ExecutingMessages = new Queue<Message>();

        private DirectMessageManager()
        {
        }

        public int Count
        {
            // Reads the count without taking the lock, so the value may already be stale when the
            // caller acts on it.
            get { return ExecutingMessages.Count; }
        }

        public bool ExecutingMessageContains(Message message)
        {
            lock (lockObject)
            {
                // Membership uses Message equality, so the result depends on how Message compares
                // instances.
                return ExecutingMessages.Contains(message);
            }
        }

        public void Enqueue(Message message)
        {
            lock (lockObject)
            {
                ExecutingMessages.Enqueue(message);
            }
            // The event is raised after the lock is released, so handlers run without holding it
            // and may call Peek or Dequeue themselves.
            NotifyMessageAdded();
        }

        public Message Peek()
        {
            lock (lockObject)
            {
                // Queue<T>.Peek and Dequeue throw InvalidOperationException when the queue is
                // empty, so callers should check first or handle the exception.
                return ExecutingMessages.Peek();
            }
        }

        public Message Dequeue()
        {
            lock (lockObject)
            {
                return ExecutingMessages.Dequeue();
            }
        }
    }
}
