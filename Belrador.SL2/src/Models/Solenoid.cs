using Belrador.SL2.Models.Base;
using Prism.Events;

namespace Belrador.SL2.Models
{
	[System.Diagnostics.DebuggerStepThrough]
	internal sealed class Solenoid : UnicardComponent<SLX.Events.SolenoidEvent, SLX.Events.SolenoidEventArgs, bool>
	{
		/// <param name="virtualComponent">Used when a Uni is converted into a different Uni.  The component needs to be included, but no values sent to the device.  Default: false</param>
		public Solenoid(IEventAggregator eventAggregator, byte boardNumber, string key, string name, bool virtualComponent = false)
			: base(eventAggregator, boardNumber, key, name)
		{
			// The flag is set before any value is written, so a virtual component is marked as
			// such from the start.
			SetIsVirtualComponent(virtualComponent);
		}
	}
}
