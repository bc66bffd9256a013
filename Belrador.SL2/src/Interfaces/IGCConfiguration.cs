/*
 * GC configuration exposing its GCType and able to raise property-change notifications.
 */
using Belrador.Common.Enums;
using System.ComponentModel;

namespace Belrador.SL2.Interfaces
{
  public interface IGCConfiguration : INotifyPropertyChanged
  {
    GCType GCType { get; }
  }
}
