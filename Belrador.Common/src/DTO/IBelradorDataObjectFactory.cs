/*
 * Factories with a parameterless Create that returns an untyped or a typed data object.
 */
namespace Belrador.Common.DTO
{
    public interface IBelradorDataObjectFactory
    {
        IBelradorDataObject Create();
    }

    public interface IBelradorDataObjectFactory<T>
    {
        IBelradorDataObject<T> Create();
    }
}
