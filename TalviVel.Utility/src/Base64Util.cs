using System;
using System.Text;

namespace TalviVel.Utility
{
    /// <summary>
    /// This class will provide methods to encode plain text using Base64 algorithm.
    /// </summary>
    public class Base64Util
    {
        /// <summary>
        /// Private so the class is used only through its static methods.
        /// </summary>
        private Base64Util()
        {
            // hide constructor
        }

        /// <summary>
        /// Null input throws from GetBytes; an empty string gives an empty result. Text is taken as
        /// UTF-8, so "é" becomes two bytes and encodes to "w6k=".
        /// </summary>
        public static string EncodeToBase64(string sTextString)
        {
            byte[] bData = Encoding.UTF8.GetBytes(sTextString);
            return Convert.ToBase64String(bData);
        }

        /// <summary>
        /// Convert an array of raw bytes to base64 encoded string
        /// </summary>
        /// <param name="abyData">byte array to be converted into Base 64</param>
        /// <returns>base 64 encoded string</returns>
        public static string EncodeFromBytesToBase64(byte[] abyData)
        {
            // Null in gives null out instead of an exception, unlike the string overloads.
            return (abyData != null) ? Convert.ToBase64String(abyData) : null;
        }

        /// <summary>
        /// Throws FormatException when the input is not valid Base64; the decoded bytes are read
        /// back as UTF-8, so it mirrors EncodeToBase64.
        /// </summary>
        public static string DecodeFromBase64(string sEncodedString)
        {
            byte[] bDecodedData = Convert.FromBase64String(sEncodedString);
            return Encoding.UTF8.GetString(bDecodedData);
        }

        /// <summary>
        /// Same FormatException rule as DecodeFromBase64, but returns the raw bytes with no text
        /// decoding.
        /// </summary>
        public static byte[] DecodeFromBase64ToBytes(string sEncoded)
        {
            return Convert.FromBase64String(sEncoded);
        }
    }
}
