using Prism.Mvvm;

namespace Belrador.MVVM.Models.Base
{
    /// <summary>
    /// Base of the items of a <see cref="CollectionBase{TItem}"/>, which relays their property
    /// changes. Items are written to files with XmlSerializer, so this base adds no public
    /// properties of its own.
    /// </summary>
    public abstract class CollectionItemBase : BindableBase
    {
    }
}
