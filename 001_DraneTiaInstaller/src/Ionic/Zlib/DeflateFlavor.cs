namespace Ionic.Zlib
{
    /// <summary>
    /// Various modes to use for Csharp Deflate algorithm.
    /// </summary>
    internal enum DeflateFlavor
    {
        /// <summary>
        /// Store copies data without compressing; Fast and Slow trade speed against ratio.
        /// </summary>
        Store,
        Fast,
        Slow
    }
}
