using System;
using System.Collections.Generic;
using Belrador.Common.Modules.Interfaces;
using Belrador.Common.Modules.Navigation.LeftNavBar.Button.Navigation;
using Belrador.Common.Modules.Navigation.LeftNavBar.Factory.Parameters;
using Belrador.Common.Modules.Navigation.Maps;
using Belrador.Common.Modules.Navigation.TopNavBar.Enums;
using Belrador.Common.Modules.Navigation.TopNavBar.Map;
using Belrador.Common.Modules.Process;

namespace Belrador.Common.Modules.Navigation.LeftNavBar.Map
{
    /// <summary>
    /// Collects the left bar's entries, gives out factories bound to a top button or to a
    /// navigation entry, and resolves the processes and view models that the entries' commands come
    /// from.
    /// </summary>
    public abstract class LeftNavBarMapBase<TProcess, TView> : ILeftNavBarMap<TView>
        where TProcess : struct, Enum
        where TView : struct, Enum
    {
        #region Private Fields

        private readonly List<ILeftNavBarItemParameters> _Items = new List<ILeftNavBarItemParameters>();
        private readonly ProcessMapBase<TProcess> _ProcessMap;
        private readonly ViewModelMapBase<TView> _ViewModelMap;

        #endregion Private Fields

        #region Constructor

        /// <param name="topNavBarMap">The top bar the groups belong to; the entries need only the
        /// buttons' types, so it is not kept.</param>
        protected LeftNavBarMapBase(ProcessMapBase<TProcess> processMap, ViewModelMapBase<TView> viewModelMap, TopNavBarMapBase<TView> topNavBarMap)
        {
            _ProcessMap = processMap;
            _ViewModelMap = viewModelMap;
        }

        #endregion Constructor

        #region Properties

        public IEnumerable<ILeftNavBarItemParameters> Items => _Items;

        #endregion Properties

        #region Protected Methods

        /// <summary>
        /// A factory for the group of a top button.
        /// </summary>
        protected LeftNavNavigationSectionFactory<TView> GetNewTopNavChildSectionFactory(TopNavButtonType buttonType)
            => new LeftNavNavigationSectionFactory<TView>(buttonType, Guid.Empty);

        /// <summary>
        /// A factory for entries shown only while the navigation entry <paramref name="parentUniqueId"/>
        /// is selected.
        /// </summary>
        protected LeftNavNavigationSectionFactory<TView> GetNewLeftNavChildSectionFactory(Guid parentUniqueId)
            => new LeftNavNavigationSectionFactory<TView>(null, parentUniqueId);

        protected void AddMapItem(ILeftNavBarItemParameters item) => _Items.Add(item);

        protected T GetProcess<T>(TProcess key) where T : ProcessBase => _ProcessMap.GetProcess<T>(key);

        protected T GetViewModel<T>(TView key) where T : class => _ViewModelMap.GetViewModel<T>(key);

        /// <summary>
        /// The view model of type <typeparamref name="T"/>, for a view model that is not keyed by a
        /// view the caller names.
        /// </summary>
        protected T GetViewModel<T>() where T : class => _ViewModelMap.GetViewModel<T>();

        #endregion Protected Methods
    }
}
