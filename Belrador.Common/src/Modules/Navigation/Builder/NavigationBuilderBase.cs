namespace Belrador.Common.Modules.Navigation.Builder
{
    /// <summary>
    /// Builds the navigation in a fixed order: the view model map, the process map (which takes
    /// view models from it), the left bar map (which takes both), the top bar, the left bar (which
    /// follows the top bar's buttons), the tab control, then <see cref="Finish"/>.
    /// </summary>
    public abstract class NavigationBuilderBase
    {
        public void Build()
        {
            BuildViewModelMap();
            BuildProcessMap();
            BuildLeftNavBarMap();
            BuildTopNavBarViewModel();
            BuildLeftNavBarViewModel();
            BuildTabControlViewModel();
            Finish();
        }

        protected abstract void BuildViewModelMap();

        protected abstract void BuildProcessMap();

        protected abstract void BuildLeftNavBarMap();

        protected abstract void BuildTopNavBarViewModel();

        protected abstract void BuildLeftNavBarViewModel();

        protected abstract void BuildTabControlViewModel();

        /// <summary>
        /// Runs once everything is built.
        /// </summary>
        protected abstract void Finish();
    }
}
