namespace Belrador.SL2.Interfaces
{
    /// <summary>
    /// Marks a group of components that can have virtual members. It declares no properties: the
    /// map and the component factory turn every interface property into a component.
    /// </summary>
    internal interface IGroupController
    {
    }
}
