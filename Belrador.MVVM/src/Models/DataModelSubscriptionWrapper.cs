using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Belrador.MVVM.Models
{
    /// <summary>
    /// Holds the data model of a subscriber, re-raises the model's PropertyChanged as its own and
    /// maps the model's writable public property names to their <see cref="PropertyInfo"/>, so
    /// an event's property name can be written to the model.
    /// </summary>
    public sealed class DataModelSubscriptionWrapper<TDataModel> : INotifyPropertyChanged, IDisposable
        where TDataModel : class, INotifyPropertyChanged
    {
        #region Private Fields
        private TDataModel _DataModel;
        #endregion Private Fields

        #region Constructors
        public DataModelSubscriptionWrapper(TDataModel initialModel)
        {
            DataModelPropertyInfoByName = typeof(TDataModel).GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanWrite && p.GetIndexParameters().Length == 0)
                .GroupBy(p => p.Name)
                .ToDictionary(g => g.Key, g => g.First());
            SetDataModel(initialModel);
        }
        #endregion Constructors

        #region Events
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion Events

        #region Properties
        public TDataModel DataModel => _DataModel;

        /// <summary>
        /// The writable public properties of <typeparamref name="TDataModel"/> by name.
        /// </summary>
        public IReadOnlyDictionary<string, PropertyInfo> DataModelPropertyInfoByName { get; }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Moves the change relay to the new model and raises a change for every property, so
        /// bindings show the new model's values.
        /// </summary>
        public void SetDataModel(TDataModel dataModel)
        {
            if (ReferenceEquals(_DataModel, dataModel))
            {
                return;
            }

            if (_DataModel != null)
            {
                _DataModel.PropertyChanged -= DataModel_PropertyChanged;
            }

            _DataModel = dataModel;

            if (_DataModel != null)
            {
                _DataModel.PropertyChanged += DataModel_PropertyChanged;
            }

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
        }

        public void Dispose()
        {
            if (_DataModel != null)
            {
                _DataModel.PropertyChanged -= DataModel_PropertyChanged;
            }
        }

        private void DataModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }
        #endregion Methods
    }
}
