using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;

namespace TalviVel.Utility
{
    public class CompressionUtil
    {
        private CompressionUtil()
        {
            // hide constructor
        }


        /// <summary>
        /// compresses the raw data and returns it.
        /// </summary>
        /// <param name="uncompressedBytes"></param>
        public static byte[] Deflate(byte[] uncompressedBytes)
        {
            using (MemoryStream outputStream = new MemoryStream())
            {
                // Produces zlib-format output (header and checksum), which Inflate below reads
                // back.
                using (DeflaterOutputStream deflateStream = new DeflaterOutputStream(outputStream))
                {
                    // A null array throws NullReferenceException here; an empty array still gives
                    // a short non-empty zlib stream.
                    deflateStream.Write(uncompressedBytes, 0, uncompressedBytes.Length);
                    deflateStream.Flush();
                    // Close finishes the deflate stream and writes the trailer; reading the buffer
                    // before this would return truncated data. It also closes outputStream, which
                    // ToArray still allows.
                    deflateStream.Close();

                    return outputStream.ToArray();
                }
            }
        }

        /// <summary>
        /// decompress the raw data and returns it.
        /// </summary>
        public static byte[] Inflate(byte[] compressedBytes)
        {
            // Every failure, including a null array or a corrupt or non-zlib stream, is rethrown
            // as InvalidDataException with the cause attached.
            try
            {
                using (MemoryStream inputStream = new MemoryStream(compressedBytes))
                {
                    using (InflaterInputStream inflateStream = new InflaterInputStream(inputStream))
                    {
                        using (MemoryStream outputStream = new MemoryStream())
                        {
                            // Reads until the inflater hits end of stream, so the output size is
                            // limited only by memory.
                            inflateStream.CopyTo(outputStream);
                            outputStream.Flush();

                            return outputStream.ToArray();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new InvalidDataException("Error inflating compressed data.", ex);
            }
        }
    }
}
