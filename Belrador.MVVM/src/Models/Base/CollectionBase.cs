using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Belrador.MVVM.Models.Base
{
    /// <summary>
    /// An observable collection that relays the property changes of its items through
    /// <see cref="CollectionItemPropertyChanged"/>, with the item as sender. Items are attached
    /// when added or set and detached when removed, replaced or cleared.
    /// </summary>
    public class CollectionBase<TItem> : ObservableCollection<TItem>
        where TItem : CollectionItemBase
    {
        #region Events
        /// <summary>
        /// Raised when a property of an item in the collection changes.
        /// </summary>
        public event PropertyChangedEventHandler CollectionItemPropertyChanged;
        #endregion Events

        #region Protected Methods
        protected override void ClearItems()
        {
            foreach (var item in Items)
            {
                Detach(item);
            }
            base.ClearItems();
        }

        protected override void InsertItem(int index, TItem item)
        {
            Attach(item);
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            Detach(Items[index]);
            base.RemoveItem(index);
        }

        protected override void SetItem(int index, TItem item)
        {
            Detach(Items[index]);
            Attach(item);
            base.SetItem(index, item);
        }
        #endregion Protected Methods

        #region Private Methods
        private void Attach(TItem item)
        {
            if (item != null)
            {
                item.PropertyChanged += Item_PropertyChanged;
            }
        }

        private void Detach(TItem item)
        {
            if (item != null)
            {
                item.PropertyChanged -= Item_PropertyChanged;
            }
        }

        private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            CollectionItemPropertyChanged?.Invoke(sender, e);
        }
        #endregion Private Methods
    }
}
