/*
 * Subclasses record through MapViewToTabItem how each view is hosted; GetViews returns the views
 * of one hosting kind in the order they were recorded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belrador.Common.Modules.Navigation.TabControl.Enums;

namespace Belrador.Common.Modules.Navigation.TabControl.Map
{
    /// <summary>
    /// Which views are hosted how, in the order they are mapped.
    /// </summary>
    public abstract class TabItemViewMapBase<TView> where TView : struct, Enum
    {
        #region Private Fields

        /// <summary>
        /// A list rather than a dictionary, so mapping order is kept and a view mapped twice is
        /// returned twice.
        /// </summary>
        private readonly List<KeyValuePair<TView, ViewType>> _Map = new List<KeyValuePair<TView, ViewType>>();

        #endregion Private Fields

        #region Public Methods

        public IEnumerable<TView> GetViews(ViewType viewType) => _Map.Where(x => x.Value == viewType).Select(x => x.Key);

        #endregion Public Methods

        #region Protected Methods

        protected void MapViewToTabItem(TView view, ViewType viewType) => _Map.Add(new KeyValuePair<TView, ViewType>(view, viewType));

        #endregion Protected Methods
    }
}
