using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrador.Common.Modules.Navigation.Maps
{
    /// <summary>
    /// Holds the view model of each view.
    /// </summary>
    public abstract class ViewModelMapBase<TView> where TView : struct, Enum
    {
        #region Private Fields

        private readonly Dictionary<TView, object> _Map = new Dictionary<TView, object>();

        #endregion Private Fields

        #region Public Methods

        /// <summary>
        /// Throws when the view has no view model or it is not a <typeparamref name="T"/>.
        /// </summary>
        public T GetViewModel<T>(TView view) where T : class => (T)_Map[view];

        /// <summary>
        /// The first view model that is a <typeparamref name="T"/>; throws when there is none.
        /// </summary>
        public T GetViewModel<T>() where T : class => _Map.Values.OfType<T>().First();

        #endregion Public Methods

        #region Protected Methods

        protected void AddMapItem(TView view, object viewModel) => _Map.Add(view, viewModel);

        #endregion Protected Methods
    }
}
