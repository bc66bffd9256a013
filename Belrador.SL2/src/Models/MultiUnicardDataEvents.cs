/*
 * Combines the data events of several unicards into one machine-wide signal. Each added unicard's
 * DataProcessed is routed to Unicard_DataProcessed, which marks that board in a per-board table.
 * Once every board is marked, UpdateDataEvents raises this object's own DataReceived and
 * DataProcessed events, publishes the aggregated results on the event aggregator when broadcasts
 * are enabled, and clears the table for the next round. IsDataProcessed and IsDataReceived instead
 * ask each unicard directly. Dispose detaches the handlers and drops the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belrador.MVVM.Models;
using Belrador.MVVM.Models.Base;
using Belrador.SL2.Interfaces;
using Belrador.SL2.Models.Base;
using Belrador.SLX.Events;
using Belrador.SLX.Events.Handlers;
using Prism.Events;

namespace Belrador.SL2.Models
{
    // Not thread safe.
    //
    /// <summary>
    /// <para>Contains and wraps <see cref="IUnicardDataEvents"/> that belong to a multi-unicard machine. 
    /// Allows for a unified access to all data events for the machine.</para>
    /// </summary>
    internal class MultiUnicardDataEvents
         : EventAggregatorBase, INotifyDataProcessed, INotifyDataReceived, IRefreshable, IDisposable
    {
        /// <summary>
        /// Starts false, so nothing is published to the aggregator until EnableDataEventBroadcasts
        /// is called. The plain .NET events are raised regardless of this flag.
        /// </summary>
        private bool _EnableBroadcasts;
        private bool _Disposed;
        private List<IUnicardDataEvents> _Unicards = new List<IUnicardDataEvents>();
        /// <summary>
        /// Holds one flag per board for the current round, keyed by board number.
        /// </summary>
        private Dictionary<byte, bool> _UnicardsProcessedByBoardNumber = new Dictionary<byte, bool>();

        public MultiUnicardDataEvents(IEventAggregator eventAggregator) : base(eventAggregator)
        {
        }
        
        /// <summary>
        /// A null unicard throws ArgumentNullException. A board number that is already present
        /// makes Dictionary.Add throw ArgumentException.
        /// </summary>
        public void Add(IUnicardDataEvents unicard)
        {
            if (unicard == null)
            {
                throw new ArgumentNullException();
            }

            _Unicards.Add(unicard);
            _UnicardsProcessedByBoardNumber.Add(unicard.BoardNumber, false);
            unicard.DataProcessed += new DataProcessedEventHandler(Unicard_DataProcessed);
        }

        /// <summary>
        /// <para>Determines if at least one data set has been processed for each of the unicards.</para>
        /// </summary>
        public bool IsDataProcessed
        {
            get
            {
                return GetIsDataProcessed();
            }
        }

        /// <summary>
        /// <para>Determines if new data has been received from each of the unicards.</para>
        /// </summary>
        public bool IsDataReceived
        {
            get
            {
                return GetIsDataReceived();
            }
        }
        
        internal void EnableDataEventBroadcasts()
        {
            _EnableBroadcasts = true;
        }

        internal void DisableDataEventBroadcasts()
        {
            _EnableBroadcasts = false;
        }

        /// <summary>
        /// Republishes the current state on demand. Both calls do nothing while broadcasts are
        /// disabled.
        /// </summary>
        public void Refresh()
        {   
            PublishDataProcessed();
            PublishDataReceived();
        }

        bool GetIsDataProcessed()
        {
            if (_Unicards == null)
            {
                return false;
            }

            // All over an empty list is true, so this reports processed when no unicards were
            // added. After disposal, the null list gives false.
            return _Unicards.All(q => q.IsDataProcessed);
        }

        bool GetIsDataReceived()
        {
            if (_Unicards == null)
            {
                return false;
            }

            // The same empty-list and disposed cases apply as for GetIsDataProcessed.
            return _Unicards.All(q => q.IsDataReceived);
        }

        void PublishDataProcessed()
        {
            if (!_EnableBroadcasts)
            {
                return;
            }

            var local = EventAggregator;
            if (local == null)
            {
                return;
            }
            
            var unicards = _Unicards;
            if (unicards == null)
            {
                return;
            }

            // Builds one entry per unicard, in the order they were added, to send alongside the
            // overall flag from IsDataProcessed.
            var individualEvents = new List<DataProcessedEventArgs>();

            foreach (var unicard in unicards)
            {
                individualEvents.Add(new DataProcessedEventArgs(unicard.IsDataProcessed, unicard.BoardNumber, "DataProcessed", "DataProcessed"));
            }

            local.GetEvent<MultiUnicardDataProcessedEvent>()
                .Publish(new MultiUnicardDataProcessedEventArgs(IsDataProcessed, individualEvents));
        }

        void PublishDataReceived()
        {
            if (!_EnableBroadcasts)
            {
                return;
            }

            var local = EventAggregator;
            if (local == null)
            {
                return;
            }
            
            var unicards = _Unicards;
            if (unicards == null)
            {
                return;
            }

            var individualEvents = new List<DataReceivedEventArgs>();
            foreach (var unicard in unicards)
            {
                individualEvents.Add(new DataReceivedEventArgs(unicard.IsDataReceived, unicard.BoardNumber, "DataReceived", "DataReceived"));
            }
                
            local.GetEvent<MultiUnicardDataReceivedEvent>()
                .Publish(new MultiUnicardDataReceivedEventArgs(IsDataReceived, individualEvents));
        }

        void ResetUnicardsProcessed()
        {
            var unicards = _Unicards;
            if (unicards == null)
            {
                return;
            }

            foreach (var unicard in unicards)
            {
                if (_UnicardsProcessedByBoardNumber.ContainsKey(unicard.BoardNumber))
                {
                    _UnicardsProcessedByBoardNumber[unicard.BoardNumber] = false;
                }
            }
        }

        /// <summary>
        /// Repeated events from one board within a round only re-mark it. With boards 1 and 2,
        /// events arriving from 1, 1 and then 2 trigger a single update, on the third event.
        /// Senders that are not IUnicardDataEvents are ignored.
        /// </summary>
        void Unicard_DataProcessed(object sender, DateTime timeStamp)
        {
            var unicard = sender as IUnicardDataEvents;
            if (unicard == null)
            {
                return;
            }

            var areAllProcessed = false;

            // The indexer adds a missing key instead of throwing, so a sender never passed to Add
            // still joins the table.
            _UnicardsProcessedByBoardNumber[unicard.BoardNumber] = true;
            if (_UnicardsProcessedByBoardNumber.Values.All(q => q))
            {
                areAllProcessed = true;
            }

            if (areAllProcessed)
            {
                UpdateDataEvents();
            }
        }

        void UnsubscribeFromDataEvents()
        {
            var unicards = _Unicards;
            if (unicards == null)
            {
                return;
            }

            foreach (var unicard in unicards)
            {
                unicard.DataProcessed -= Unicard_DataProcessed;
            }

            return;
        }

        /// <summary>
        /// DataReceived is raised only when every unicard reports received data, while
        /// DataProcessed is raised every round. The reset comes last, so the published states are
        /// those of the completed round.
        /// </summary>
        void UpdateDataEvents()
        {
            if (IsDataReceived)
            {
                RaiseDataReceived();
            }
            PublishDataReceived();

            RaiseDataProcessed();
            PublishDataProcessed();

            ResetUnicardsProcessed();
            
            return;
        }

        /// <summary>
        /// The explicit interface events forward to the internal events, so interface subscribers
        /// and internal subscribers share one invocation list.
        /// </summary>
        event DataProcessedEventHandler INotifyDataProcessed.DataProcessed
        {
            add
            {
                DataProcessed += value;
            }
            remove
            {
                DataProcessed -= value;
            }
        }

        internal event DataProcessedEventHandler DataProcessed;

        event DataReceivedEventHandler INotifyDataReceived.DataReceived
        {
            add
            {
                DataReceived += value;
            }
            remove
            {
                DataReceived -= value;
            }
        }

        internal event DataReceivedEventHandler DataReceived;

        void RaiseDataProcessed()
        {
            // Handlers get the local time at which this event is raised, not the time stamp
            // carried by the originating unicard event.
            DataProcessed?.Invoke(this, DateTime.Now);
        }

        void RaiseDataReceived()
        {
            DataReceived?.Invoke(this, DateTime.Now);
        }

        #region Dispose

        ~MultiUnicardDataEvents()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// A second call returns at once. The finalizer path skips unsubscribing and clearing but
        /// still nulls the list. After that, every method that reads the list treats it as absent
        /// and returns early or returns false.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_Disposed)
            {
                return;
            }

            if (disposing)
            {
                UnsubscribeFromDataEvents();

                _Unicards.Clear();
            }
                        
            _Unicards = null;

            _Disposed = true;
        }

        #endregion // Dispose
    }
}
