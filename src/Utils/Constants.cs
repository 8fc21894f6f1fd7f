namespace CYTENIA.Advance.TDP.DT.Utils
{
    /// <summary>
    /// Sizes shared by the stream tests.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Bytes of the test stream; the TDP side expects exactly this many.
        /// </summary>
        public const int StreamTestBuffer = 20000;

        /// <summary>
        /// Bytes that TestUpload reads from the incoming stream at a time.
        /// </summary>
        public const int UploadBuffer = 4096;
    }
}
