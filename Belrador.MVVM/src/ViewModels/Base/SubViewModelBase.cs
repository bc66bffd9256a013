/*
 * Base for nested view models that passes the Prism event aggregator to SubBindableBase and
 * records whether it is running in the designer.
 */
using System.ComponentModel;
using Belrador.MVVM.Models.Base;
using Prism.Events;

namespace Belrador.MVVM.ViewModels.Base
{
	public abstract class SubViewModelBase : SubBindableBase
	{

		public SubViewModelBase(IEventAggregator eventAggregator) : base(eventAggregator)
		{
			if (DesignerProperties.GetIsInDesignMode(new System.Windows.DependencyObject()))
			{
				IsDesignTime = true;
				return;
			}
		}

		public bool IsDesignTime { get; }

	}
}
