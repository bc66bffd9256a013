using System;
using System.Collections.ObjectModel;
using System.Windows.Data;

namespace Belrador.MVVM.Collections
{
    /// <summary>
    /// An observable collection that can be changed from any thread while bound in WPF: every
    /// change runs under one lock, and WPF is told to take the same lock when it reads.
    /// </summary>
    [Serializable]
    public class SyncBindingObservableCollection<T> : ObservableCollection<T>
    {
        #region Private Fields
        private readonly object _SyncLock = new object();
        #endregion Private Fields

        #region Constructors
        public SyncBindingObservableCollection()
        {
            BindingOperations.EnableCollectionSynchronization(this, _SyncLock);
        }
        #endregion Constructors

        #region Protected Methods
        protected override void ClearItems()
        {
            lock (_SyncLock)
            {
                base.ClearItems();
            }
        }

        protected override void InsertItem(int index, T item)
        {
            lock (_SyncLock)
            {
                base.InsertItem(index, item);
            }
        }

        protected override void MoveItem(int oldIndex, int newIndex)
        {
            lock (_SyncLock)
            {
                base.MoveItem(oldIndex, newIndex);
            }
        }

        protected override void RemoveItem(int index)
        {
            lock (_SyncLock)
            {
                base.RemoveItem(index);
            }
        }

        protected override void SetItem(int index, T item)
        {
            lock (_SyncLock)
            {
                base.SetItem(index, item);
            }
        }
        #endregion Protected Methods
    }
}
