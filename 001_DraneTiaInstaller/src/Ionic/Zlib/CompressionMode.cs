namespace Ionic.Zlib
{
	/// <summary>
	/// The compression mode used for a <see cref="ZlibCodec"/>.
	/// </summary>
	internal enum CompressionMode
	{
		/// <summary>
		/// Compression mode.
		/// </summary>
		Compress,
		/// <summary>
		/// Decompression mode.
		/// </summary>
		Decompress
	}
}
