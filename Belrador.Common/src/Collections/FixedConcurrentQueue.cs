namespace Belrador.Common.Collections
{
    using System;
    using System.Collections;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// A thread safe fixed queue with a maximum number of items.  Max set with size property.
    /// </summary>
    /// <typeparam name="T">The type of the items in the FIFO queue.</typeparam>
    public class FixedConcurrentQueue<T> : IReadOnlyCollection<T>
    {
        /// <summary>
        /// The queue used to enqueue and dequeue items.
        /// </summary>
        private readonly ConcurrentQueue<T> _Que;

        /// <summary>
        /// The object used to lock for thread safe operations.
        /// </summary>
        private readonly object _SyncObject = new object();


        /// <summary>
        /// Initializes a new instance of the <see cref="FixedConcurrentQueue{T}"/> class.
        /// </summary>
        /// <param name="size">The maximum number of items in the queue.</param>
        public FixedConcurrentQueue(int size)
        {
            // Size is not checked here. With a size of 0, every Enqueue empties the queue again.
            this.Size = size;
            _Que = new ConcurrentQueue<T>();
        }

        /// <summary>
        /// Gets the maximum number of items in the queue.  .
        /// </summary>
        /// <value>The size.</value>
        public int Size { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FixedConcurrentQueue{T}"/> class.
        /// </summary>
        /// <param name="collection">The source collection.</param>
        /// <exception cref="System.ArgumentNullException">Collection</exception>
        /// <exception cref="System.ArgumentOutOfRangeException"></exception>
        public FixedConcurrentQueue(FixedConcurrentQueue<T> collection)
        {
            if (collection == null)
                throw new ArgumentNullException("Collection");
            if (collection.Count == 0)
                throw new ArgumentOutOfRangeException("Collection is empty.");

            // The copy constructor sets the capacity to the current count, so the new queue starts
            // full and the next Enqueue drops its oldest item.
            this.Size = collection.Count;
            _Que = new ConcurrentQueue<T>(collection);
        }

        /// <summary>
        /// Try to get the first item in the queue.
        /// </summary>
        /// <param name="result">The variable into which the first item is to be copied, when available.</param>
        /// <returns></returns>
        public bool TryPeek(out T result)
        {
            return _Que.TryPeek(out result);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FixedConcurrentQueue{T}"/> class.
        /// </summary>
        /// <param name="collection">The source collection.</param>
        /// <param name="size">The size.</param>
        /// <exception cref="System.ArgumentNullException">Collection</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// Size must be greater than 1.
        /// or
        /// Collection Size is larger than the size parameter.
        /// </exception>
        public FixedConcurrentQueue(FixedConcurrentQueue<T> collection, int size)
        {
            // Size is assigned before validation so that the collection count can be compared
            // against it.
            this.Size = size;

            if (collection == null)
                throw new ArgumentNullException("Collection");
            if (size < 1)
                throw new ArgumentOutOfRangeException("Size must be greater than 1.");
            if (collection.Count > this.Size)
                throw new ArgumentOutOfRangeException("Collection Size is larger than the size parameter.");

            _Que = new ConcurrentQueue<T>(collection);
        }

        #region Properties
        /// <summary>
        /// Gets the number of items in the queue.
        /// </summary>
        public int Count
        {
            get
            {
                return _Que.Count;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is empty.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is empty; otherwise, <c>false</c>.
        /// </value>
        public bool IsEmpty
        {
            get { return _Que.Count == 0; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is full.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is full; otherwise, <c>false</c>.
        /// </value>
        public bool IsFull
        {
            // Count is read outside the lock, so under concurrent Enqueue the value is only a
            // momentary snapshot.
            get { return _Que.Count >= this.Size; }
        }

        #endregion Properties

        /// <summary>
        /// Clears all the data from the queue.
        /// </summary>
        public void Clear()
        {
            // The empty check takes no lock. An item added right after it may or may not be
            // cleared.
            if (this.IsEmpty)
                return;

            lock (_SyncObject)
            {
                while (_Que.Count > 0)
                {
                    T item;
                    _Que.TryDequeue(out item);
                }
            }
        }

        /// <summary>
        /// Enqueues the specified item in a first in first out manner.
        /// </summary>
        /// <param name="value">The item to Enqueue.</param>
        public virtual void Enqueue(T value)
        {
            // The item is enqueued outside the lock, then the lock trims the oldest items until
            // Count is at most Size. Between those two steps, readers can briefly see Size + 1
            // items.
            _Que.Enqueue(value);
            lock (_SyncObject)
            {
                while (_Que.Count > this.Size)
                {
                    T result;
                    _Que.TryDequeue(out result);
                }
            }
        }


        public IEnumerator<T> GetEnumerator()
        {
            // The ConcurrentQueue enumerator iterates over a snapshot, so enumeration does not
            // throw if the queue changes meanwhile.
            return _Que.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _Que.GetEnumerator();
        }
    }
}
