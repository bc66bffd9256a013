/*
 * Holds a collection model and forwards its three change streams, model property changes,
 * collection membership changes and item property changes, to abstract handlers that derived view
 * models implement. The Model setter is the one place where subscriptions move: it detaches from
 * and disposes the previous model before attaching to the new one. The constructor assigns a fresh
 * model through that setter.
 */
using Belrador.MVVM.Models.Base;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Belrador.MVVM.ViewModels.Base
{
    public abstract class CollectionViewModelBase<
        TModel,
        TCollection,
        TItem> : IOViewModelBase<TModel> where TModel : CollectionModelBase<TCollection, TItem>, new()
                                                        where TCollection : CollectionBase<TItem>, new()
                                                        where TItem : CollectionItemBase, new()
    {

        #region Private Fields
        private TModel _Model;
        #endregion Private Fields

        #region Public Constructors

        public CollectionViewModelBase() : base()
        {
            // Assigned through the property, not the field, so the setter attaches the handlers to
            // the new model.
            Model = new TModel();
        }

        #endregion Public Constructors

        #region Public Properties

        /// <summary>
        /// The collection of child items.
        /// </summary>
        public TCollection Collection => Model.Collection;

        /// <summary>
        /// The default collection view of the collection.
        /// </summary>
        public ICollectionView CollectionView => Model.CollectionView;
        #endregion Public Properties

        #region Protected Properties

        /// <summary>
        /// Replacing the model detaches all three handlers from the old one and disposes it before
        /// attaching to the new value; assigning null leaves no model and no subscriptions, and a
        /// model whose Collection is null gets only the model-level handler.
        /// </summary>
        protected override TModel Model
        {
            get => _Model;
            set
            {
                if (_Model != null)
                {
                    // Free up managed objects
                    if (_Model.Collection != null)
                    {
                        _Model.Collection.CollectionChanged -= Collection_CollectionChanged;
                        _Model.Collection.CollectionItemPropertyChanged -= Collection_CollectionItemPropertyChanged;
                    }

                    _Model.PropertyChanged -= Model_PropertyChanged;
                    // The view model owns its model: the outgoing instance is disposed here, so
                    // callers must not keep using it after replacing Model.
                    _Model.Dispose();
                    _Model = default(TModel);
                }
                _Model = value;

                if (_Model != null)
                {
                    if (_Model.Collection != null)
                    {
                        _Model.Collection.CollectionItemPropertyChanged += Collection_CollectionItemPropertyChanged;
                        _Model.Collection.CollectionChanged += Collection_CollectionChanged;
                    }

                    _Model.PropertyChanged += Model_PropertyChanged;
                }
            }
        }

        #endregion Protected Properties

        #region Private Methods

        /// <summary>
        /// Derived classes receive the original sender and arguments; the private handlers below
        /// are what the setter subscribes, so implementing these never touches subscriptions.
        /// </summary>
        protected abstract void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e);

        private void Collection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnCollectionChanged(sender, e);
        }

        protected abstract void OnCollectionItemPropertyChanged(object sender, PropertyChangedEventArgs e);
        private void Collection_CollectionItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnCollectionItemPropertyChanged(sender, e);
        }

        protected abstract void OnModelPropertyChanged(object sender, PropertyChangedEventArgs e);
        private void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnModelPropertyChanged(sender, e);
        }


        #endregion Private Methods
    }
}
