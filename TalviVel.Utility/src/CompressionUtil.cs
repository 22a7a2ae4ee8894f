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
            using (MemoryStream minputStream = new MemoryStream())
            {
                // Produces zlib-format output (header and checksum), which Inflate below reads
                // back.
                using (DeflaterOutputStream mdeflateStream = new DeflaterOutputStream(minputStream))
                {
                    // A null array throws NullReferenceException here; an empty array still gives
                    // a short non-empty zlib stream.
                    mdeflateStream.Write(uncompressedBytes, 0, uncompressedBytes.Length);
                    mdeflateStream.Flush();
                    // Close finishes the deflate stream and writes the trailer; reading the buffer
                    // before this would return truncated data. It also closes minputStream, which
                    // ToArray still allows.
                    mdeflateStream.Close();

                    return minputStream.ToArray();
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
                using (MemoryStream minputStream = new MemoryStream(compressedBytes))
                {
                    using (InflaterInputStream mdeflateStream = new InflaterInputStream(minputStream))
                    {
                        using (MemoryStream moutputStream = new MemoryStream())
                        {
                            // Reads until the inflater hits end of stream, so the output size is
                            // limited only by memory.
                            mdeflateStream.CopyTo(moutputStream);
                            moutputStream.Flush();

                            return moutputStream.ToArray();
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
