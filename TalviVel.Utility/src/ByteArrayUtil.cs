using System;
using System.IO;
using System.Linq;

namespace TalviVel.Utility
{
	/// <summary>
	/// Helper methods for byte arrays.
	/// </summary>
	public static class ByteArrayUtil
	{
        // This function Converts an array of hexadecimal string representation into array of bytes
        // Expects even number of characters
        // Each string is treated as Hexadecimal representation of a whole byte
        // For example, data string "0A0B0C0D1A1B1C1D" is treated as array of bytes 0x0A, 0x0B, 0x0C, 0x0D, 0x1A, 0x1B, 0x1C, 0x1D.
        public static byte[] ConvertHexStringToByteArray(string sHexString)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // Reads two characters per byte, so an odd length throws IndexOutOfRangeException
                // on the last pair; a null string throws before the loop. "0aFF" gives 0x0A, 0xFF,
                // and case does not matter.
                for (var x = 0; x < sHexString.Length; x += 2)
                {
                    byte b = Convert.ToByte(sHexString[x].ToString() + sHexString[x + 1].ToString(), 16);
                    ms.WriteByte(b);
                }
                return ms.ToArray();
            } 
        }

        /// <summary>
        /// Lower-case two-digit hex per byte; with colons { 0x0A, 0xFF } becomes "0a:ff". An empty
        /// array yields an empty string.
        /// </summary>
        public static string ToHexString(this byte[] buffer, bool includeColons = false)
        {
            var bytes = buffer.Select(b => b.ToString("x2"));
            return string.Join(includeColons ? ":" : "", bytes);
        }

        /// <summary>
        /// Method to compare the contents of two byte arrays.
        /// </summary>
        /// <param name="one">byte array 1</param>
        /// <param name="two">byte array 2</param>
        /// <returns>boolean value indicating whether the two byte arrays contain identical data</returns>
        public static bool CompareByteArrays(byte[] one, byte[] two)
        {
            // Null for either array throws; arrays of different lengths are unequal without
            // looking at content. Returns at the first differing byte, so run time depends on
            // where they differ.
            if (one.Length == two.Length)
            {
                for (int i = 0; i < one.Length; i++)
                {
                    if (one[i] != two[i])
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }
    }
}
