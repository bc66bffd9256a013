using System.ComponentModel;

namespace Belrador.MVVM.ViewModels.Base
{
    /// <summary>
    /// A file view model whose model is replaced only through <see cref="SetModel"/>, so derived
    /// classes can act when the model changes.
    /// </summary>
    public abstract class BelradorFileViewModelBase<TModel> : IOViewModelBase<TModel>
        where TModel : class, INotifyPropertyChanged, new()
    {
        #region Private Fields
        private TModel _Model;
        #endregion Private Fields

        #region Properties
        protected override TModel Model
        {
            get => _Model;
            set => SetModel(value);
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Stores the model and raises the change of Model.
        /// </summary>
        protected virtual void SetModel(TModel model)
        {
            SetProperty(ref _Model, model, nameof(Model));
        }

        /// <summary>
        /// Clears the saved-at text, which marks the file as unsaved in the view.
        /// </summary>
        protected void ResetFileSavedAt()
        {
            FileSavedAt = string.Empty;
        }
        #endregion Methods
    }
}
