using System;
using System.ComponentModel;
using System.Windows.Data;
using System.Xml.Serialization;
using Prism.Mvvm;

namespace Belrador.MVVM.Models.Base
{
    /// <summary>
    /// A file model that holds one collection. The collection is saved with the model; its view
    /// is not.
    /// </summary>
    public class CollectionModelBase<TCollection, TItem> : BindableBase, IDisposable
        where TCollection : CollectionBase<TItem>, new()
        where TItem : CollectionItemBase, new()
    {
        #region Properties
        /// <summary>
        /// The items of the model.
        /// </summary>
        public TCollection Collection { get; } = new TCollection();

        /// <summary>
        /// The default WPF view of <see cref="Collection"/>, for sorting and filtering in the view.
        /// </summary>
        [XmlIgnore]
        public ICollectionView CollectionView => CollectionViewSource.GetDefaultView(Collection);
        #endregion Properties

        #region IDisposable Implementation
        /// <summary>
        /// The model holds nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
        #endregion IDisposable Implementation
    }
}
