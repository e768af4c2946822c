using System;

namespace nsoftware.IPWorksZip 
{
	/* Encryption algorithms. */
	public enum EncryptionAlgorithms
	{
		eaDefault = 0,	/* Default (ZIP 2.0) weakest encryption. */		
		eaAESWeak = 1,	/* AES 128 */			
		eaAESStrong = 2, /* AES 192 */			
		eaAESMaximum = 3	/* AES 256 strongest. */			
	};

	/* Compression methods. */
	public enum GzipCompressionMethods
	{
		/// <summary>
		/// cmDeflate is 0, so an unset method reads as deflate.
		/// </summary>
		cmDeflate = 0,  /* Compression method deflate. */
		cmLZCCompress = 1	/* Compression method LZW. */
	};

	/* Encryption algorithms. */
	public enum ZipEncryptionAlgorithms
	{
		/// <summary>
		/// Same values as EncryptionAlgorithms, so the two convert by cast; keep them in step.
		/// </summary>
		eaDefault = 0,	/* Default (ZIP 2.0) weakest encryption. */		
		eaAESWeak = 1,	/* AES 128 */			
		eaAESStrong = 2, /* AES 192 */			
		eaAESMaximum = 3	/* AES 256 strongest. */			
	};

	/* Type of stream to compress/decompress. */
	public enum ZipstreamStreamFormats
	{
		/// <summary>
		/// sfDeflate is 0, so an unset format means raw Deflate without header or checksum.
		/// </summary>
		sfDeflate = 0,	/* Stream is in raw Deflate format, without header or checksum. */	
		sfZlib = 1,		/* Stream is in zlib format, with header and checksum. */	
		sfGzip = 2	 	/* Stream is in gzip format, with header and checksum. */	
	};

}
