// Stands in for CLZF2, the LZF byte-array compressor; the framework's Deflate does the lossless work here.
using System.IO;
using System.IO.Compression;

public static class CLZF2
{
	public static byte[] Compress(byte[] inputBytes)
	{
		var output = new MemoryStream();
		using (var deflate = new DeflateStream(output, CompressionLevel.Fastest)) deflate.Write(inputBytes, 0, inputBytes.Length);
		return output.ToArray();
	}

	public static byte[] Decompress(byte[] inputBytes)
	{
		var output = new MemoryStream();
		using (var deflate = new DeflateStream(new MemoryStream(inputBytes), CompressionMode.Decompress)) deflate.CopyTo(output);
		return output.ToArray();
	}
}
