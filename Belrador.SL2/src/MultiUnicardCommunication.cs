/*
 * Combines the communication state of several unicards into one. Each added unicard is subscribed
 * to, and any change it reports triggers two things: this object's CommunicationChanged event,
 * carrying the combined state and a UTC timestamp, and a MultiUnicardCommunicationEvent with one
 * entry per board. IsCommunicating and CommunicationErrorMessage are recomputed from the boards on
 * every read, so there is no cached state to keep in sync. Refresh republishes on demand. Dispose
 * unsubscribes from every unicard and drops the list, so the object must not be used afterwards.
 */
using Belrador.Common.Communication;
using Belrador.MVVM.Models;
using Belrador.MVVM.Models.Base;
using Belrador.SL2.Interfaces;
using Belrador.SLX.Events;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Belrador.SL2
{
	internal class MultiUnicardCommunication : EventAggregatorBase, ICommunication, INotifyCommunicationChanged, IRefreshable, IDisposable
	{
		private List<IUnicardCommunicationEvents> _Unicards = new List<IUnicardCommunicationEvents>();
		public MultiUnicardCommunication(IEventAggregator eventAggregator) : base(eventAggregator)
		{
		}

		#region Public

		public bool IsCommunicating
		{
			get { return GetIsCommunicating(); }
		}

		public string CommunicationErrorMessage
		{
			get { return GetErrorMessage(); }
		}

		#endregion Public

		private string GetErrorMessage()
		{
			if (!_Unicards.Any())
			{
				return string.Empty;
			}

			// With no errors on any board the result is empty.
			if (_Unicards.All(c => string.IsNullOrEmpty(c.CommunicationErrorMessage)))
			{
				return string.Empty;
			}

			StringBuilder sb = new StringBuilder();

			foreach (var unicard in _Unicards)
			{
				if (!string.IsNullOrEmpty(unicard.CommunicationErrorMessage))
				{
					// Example: board 1 reporting "a" and board 3 reporting "b" produce "[1 - a] [3
					// - b]" after the trim.
					sb.Append(string.Format(" [{0} - {1}]", unicard.BoardNumber, unicard.CommunicationErrorMessage));
				}
			}

			return sb.ToString().Trim();
		}

		public void Add(IUnicardCommunicationEvents unicard)
		{
			if (unicard == null)
			{
				throw new ArgumentNullException();
			}

			_Unicards.Add(unicard);
			// Adding the same unicard twice subscribes twice, so each of its changes triggers two
			// updates.
			unicard.CommunicationChanged += Unicard_CommunicationChanged;
		}

		/// <summary>
		/// The arguments are ignored; the state is recomputed from every board.
		/// </summary>
		private void Unicard_CommunicationChanged(bool isCommunicating, DateTimeOffset timeStamp)
		{
			UpdateCommunication();
		}

		private void UpdateCommunication()
		{
			RaiseCommunicationChanged();
			PublishCommunication();
		}

		private bool GetIsCommunicating()
		{
			if (!_Unicards.Any())
			{
				return false;
			}

			// True only if at least one board is present and every board reports communicating.
			return _Unicards.All(c => c.IsCommunicating);
		}

		private void PublishCommunication()
		{
			// Nothing is published without an aggregator or when there are no boards.
			if (EventAggregator == null)
			{ return; }

			if (!_Unicards.Any())
			{ return; }

			List<UnicardCommunicationEventArgs> communicationList = new List<UnicardCommunicationEventArgs>();

			foreach(var unicard in _Unicards)
			{
				bool isComms = unicard.IsCommunicating;

				communicationList.Add(new UnicardCommunicationEventArgs(isComms, unicard.BoardNumber, unicard.CommunicationErrorMessage, "UnicardCommunication", null));
			}

			// The overall flag uses the same rule as IsCommunicating.
			EventAggregator.GetEvent<SLX.Events.MultiUnicardCommunicationEvent>().Publish(new MultiUnicardCommunicationEventArgs(this.IsCommunicating, communicationList));
		}

		private void UnsubscribeFromCommunicationChangedEvent()
		{
			if (!_Unicards.Any())
			{ return; }

			foreach (var unicard in _Unicards)
			{
				unicard.CommunicationChanged -= Unicard_CommunicationChanged;
			}
		}

		public void Refresh()
		{
			PublishCommunication();
		}

		#region INotifyCommunicationChanged
		/// <summary>
		/// Forwards interface subscribers to the internal event, so both receive the same
		/// notifications.
		/// </summary>
		event Action<bool, DateTimeOffset> INotifyCommunicationChanged.CommunicationChanged
		{
			add { CommunicationChanged += value; }
			remove { CommunicationChanged -= value; }
		}

		internal event Action<bool, DateTimeOffset> CommunicationChanged;

		private void RaiseCommunicationChanged()
		{
			CommunicationChanged?.Invoke(IsCommunicating, DateTimeOffset.UtcNow);
		}
		#endregion INotifyCommunicationChanged

		#region IDisposable Support
		private bool _Disposed = false; // To detect redundant calls
		~MultiUnicardCommunication()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (_Disposed)
			{
				return;
			}

			if (disposing)
			{
				UnsubscribeFromCommunicationChangedEvent();
				_Unicards.Clear();
			}

			// After Dispose the list is null, so IsCommunicating, CommunicationErrorMessage, Add
			// and Refresh throw NullReferenceException.
			_Unicards = null;

			_Disposed = true;
		}
		#endregion IDisposable Support
	}
}
