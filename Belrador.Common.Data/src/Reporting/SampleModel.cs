using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Belrador.Common.Data.Reporting
{
    public class SampleModel : INotifyPropertyChanged
    {
        //Fields
        private SampleItemModel _SelectedItem;
        private ObservableCollection<SampleCollection> _GroupedItems;
        private SampleCollection _SelectedItems;

        // Properties
        public SampleItemModel SelectedItem
        {
            get => _SelectedItem;
            set => SetProperty(ref _SelectedItem, value);
        }


        public SampleCollection SelectedItems
        {
            get => _SelectedItems;
            set => SetProperty(ref _SelectedItems, value);
        }

        public ObservableCollection<SampleCollection> GroupedItems
        {
            get => _GroupedItems;
            set => SetProperty(ref _GroupedItems, value);
        }


        // Methods
        public void Clear()
        {
            // Clear empties the collections before dropping them, so bound views see the items
            // removed and then the references set to null.
            if (SelectedItem != null)
            { SelectedItem = null; }

            if (SelectedItems != null)
            {
                if (SelectedItems.Samples != null)
                {
                    SelectedItems.Samples.Clear();
                }
                SelectedItems.Date = null;
                SelectedItems.Samples = null;
                SelectedItems = null;
            }

            if (GroupedItems != null)
            {
                GroupedItems.Clear();
                GroupedItems = null;
            }
        }

        #region INotifyPropertyChanged functionality
        /// <summary>
        /// Multicast event for property change notifications.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Checks if a property already matches a desired value.  Sets the property and
        /// notifies listeners only when necessary.
        /// </summary>
        /// <typeparam name="T">Type of the property.</typeparam>
        /// <param name="storage">Reference to a property with both getter and setter.</param>
        /// <param name="value">Desired value for the property.</param>
        /// <param name="propertyName">Name of the property used to notify listeners.  This
        /// value is optional and can be provided automatically when invoked from compilers that
        /// support CallerMemberName.</param>
        /// <returns>True if the value was changed, false if the existing value matched the
        /// desired value.</returns>
        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            // Equals on reference types compares by reference unless overridden, so assigning the
            // same collection instance raises no event.
            if (Equals(storage, value))
            {
                return false;
            }

            storage = value;
            OnPropertyChanged(propertyName);
            return true;
        }
        protected void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local so an unsubscribe between the check and the call
            // cannot leave it null.
            var eventHandler = PropertyChanged;
            if (eventHandler != null)
            {
                eventHandler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
