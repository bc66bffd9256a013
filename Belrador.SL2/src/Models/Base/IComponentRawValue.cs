/*
 * RawValue is typed double whatever TValue is; TValue is used by SetRawValue in
 * IComponentSetRawValue.
 */
namespace Belrador.SL2.Models.Base
{
    public interface IComponentRawValue<TValue>
    {
        IComponentValue<double> RawValue { get; }
    }
}
