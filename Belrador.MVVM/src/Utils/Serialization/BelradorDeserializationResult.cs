namespace Belrador.MVVM.Utils.Serialization
{
    /// <summary>
    /// The outcome of <see cref="BelradorFileSerializationHelper{T}.Deserialize"/>: the model
    /// read, or the reason it could not be read.
    /// </summary>
    public sealed class BelradorDeserializationResult<T> where T : class
    {
        #region Constructors
        internal BelradorDeserializationResult(T deserializedModel, string errorMessage)
        {
            DeserializedModel = deserializedModel;
            ErrorMessage = errorMessage ?? string.Empty;
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// The model read from the file; null when reading failed.
        /// </summary>
        public T DeserializedModel { get; }

        public string ErrorMessage { get; }

        public bool WasSuccessful => DeserializedModel != null;
        #endregion Properties
    }
}
