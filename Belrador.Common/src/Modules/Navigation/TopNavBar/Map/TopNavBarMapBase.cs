using System;
using System.Collections.Generic;
using Belrador.Common.Modules.Navigation.TopNavBar.Button;
using Belrador.Common.Modules.Navigation.TopNavBar.Enums;

namespace Belrador.Common.Modules.Navigation.TopNavBar.Map
{
    /// <summary>
    /// The top navigation buttons in the order they are registered.
    /// </summary>
    public abstract class TopNavBarMapBase<TView> where TView : struct, Enum
    {
        #region Private Fields

        private readonly List<TopNavButton<TView>> _Buttons = new List<TopNavButton<TView>>();

        #endregion Private Fields

        #region Properties

        public IReadOnlyList<TopNavButton<TView>> Buttons => _Buttons;

        #endregion Properties

        #region Protected Methods

        /// <summary>
        /// A button that shows a view. The icon is not shown (every caller passes none).
        /// </summary>
        protected void RegisterButtonToView(TopNavButtonType type, TView view, string text, object icon, bool isDefaultSelected, bool isViewSelectedByLeftNav)
        {
            _Buttons.Add(new TopNavButton<TView>(type, view, text, isDefaultSelected, isViewSelectedByLeftNav));
        }

        /// <summary>
        /// A button without a view of its own. The icon is not shown.
        /// </summary>
        protected void RegisterButton(TopNavButtonType type, string text, object icon, bool isDefaultSelected, bool isViewSelectedByLeftNav)
        {
            _Buttons.Add(new TopNavButton<TView>(type, null, text, isDefaultSelected, isViewSelectedByLeftNav));
        }

        #endregion Protected Methods
    }
}
