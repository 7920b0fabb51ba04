namespace Ionic.Zlib
{
	/// <summary>
	/// Describes the flavor of the <see cref="ZlibCodec"/> and <see cref="ZlibStream"/>.
	/// </summary>
	internal enum ZlibStreamFlavor
	{
		/// <summary>
		/// ZLIB and GZIP wrap deflate data in a header and checksum; DEFLATE is raw.
		/// </summary>
		ZLIB = 1950,

		DEFLATE = 1951,

		GZIP = 1952
	}
}
