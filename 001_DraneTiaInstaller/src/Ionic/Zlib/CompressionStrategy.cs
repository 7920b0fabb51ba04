namespace Ionic.Zlib
{
	/// <summary>
	/// Describes the strategy used by the deflate operation.
	/// </summary>
	internal enum CompressionStrategy
	{
        /// <summary>
        /// The default strategy. Most suitable for general purpose data. 
        /// </summary>
        Default = 0,

        /// <summary>
        /// Better for filtered data, such as raw images. 
        /// This reduces the compression ratio while preserving predictable performance. 
        /// </summary>
	    Filtered = 1,

        /// <summary>
        /// Use when compressing random data; reduces the amount of CPU time for 
        /// minimal gain in compression. 
        /// </summary>
	    HuffmanOnly = 2,
	}
}
