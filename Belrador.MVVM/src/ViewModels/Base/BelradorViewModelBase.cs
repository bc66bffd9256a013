using System.ComponentModel;
using Prism.Events;
using Prism.Mvvm;

namespace Belrador.MVVM.ViewModels.Base
{
    /// <summary>
    /// Base of the screen view models: the event aggregator they work with, and whether they run
    /// in the designer.
    /// </summary>
    public abstract class BelradorViewModelBase : BindableBase
    {
        #region Constructors
        protected BelradorViewModelBase() : this(null)
        {
        }

        protected BelradorViewModelBase(IEventAggregator eventAggregator)
        {
            EventAggregator = eventAggregator;
            // Same check as SubViewModelBase; set here so derived constructors can read it.
            IsDesignTime = DesignerProperties.GetIsInDesignMode(new System.Windows.DependencyObject());
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// The aggregator given at construction; null for the parameterless form.
        /// </summary>
        protected IEventAggregator EventAggregator { get; }

        /// <summary>
        /// True when the view model is created by the designer.
        /// </summary>
        public bool IsDesignTime { get; }
        #endregion Properties
    }
}
