/*
 * A serializable, observable collection of IBelradorDataObject items based on
 * SyncBindingObservableCollection.
 */
using Belrador.MVVM.Collections;
using System;

namespace Belrador.Common.DTO
{
    [Serializable]
    public sealed class BelradorDataCollection : SyncBindingObservableCollection<IBelradorDataObject> { }
}
