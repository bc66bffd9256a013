namespace Belrador.MVVM.Utils.Serialization
{
    /// <summary>
    /// The outcome of <see cref="BelradorFileSerializationHelper{T}.Serialize"/>: success, or the
    /// step that failed (building the XML, or writing the file) with its message.
    /// </summary>
    public sealed class BelradorSerializationResult
    {
        #region Constructors
        internal BelradorSerializationResult(bool wasXmlSerializerError, bool wasStreamWriterError, string errorMessage)
        {
            WasXmlSerializerError = wasXmlSerializerError;
            WasStreamWriterError = wasStreamWriterError;
            ErrorMessage = errorMessage ?? string.Empty;
        }
        #endregion Constructors

        #region Properties
        public string ErrorMessage { get; }

        /// <summary>
        /// True when the file could not be written.
        /// </summary>
        public bool WasStreamWriterError { get; }

        public bool WasSuccessful => !WasXmlSerializerError && !WasStreamWriterError;

        /// <summary>
        /// True when the model could not be turned into XML; the file is then left untouched.
        /// </summary>
        public bool WasXmlSerializerError { get; }
        #endregion Properties
    }
}
