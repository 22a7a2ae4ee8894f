using System;

namespace TalviVel.UI.Shared.Utility.HardwareManagement.MassStorage
{
    /// <summary>
    /// Exposes Enum parsing for and different MassStroage <see cref="Enum"/> Types.
    /// </summary>
    public class MassStorageUtilities
    {
        /// <summary>
        /// Parses an <see cref="Enum"/> type based on the value passed in.
        /// If the <paramref name="value"/> is not defined we will return the <paramref name="defaultValue"/>.
        /// The values will be parsed based on the Type being passed in.
        /// </summary>
        /// <typeparam name="T">The type of Enum to be parsed.</typeparam>
        /// <param name="value">The <see cref="object"/> value to be parsed.</param>
        /// <param name="defaultValue">The default value to be returned if unable to parse.</param>
        /// <returns>An instance of <typeparamref name="T"/>. Will return <paramref name="defaultValue"/> if unable to parse</returns>
        public static T ParseEnum<T>(object value, object defaultValue)
        {
            if (value != null)
            {
                if (!(value is string))
                {
                    value = Convert.ChangeType(value, Enum.GetUnderlyingType(typeof(T)));
                }

                if (Enum.IsDefined(typeof(T), value))
                {
                    if (value is string)
                    {
                        // String values are parsed by member name, so "Unknown" maps to the
                        // Unknown member.
                        return (T)Enum.Parse(typeof(T), value.ToString());
                    }

                    return (T)Enum.ToObject(typeof(T), value);
                }
            }

            // The cast throws if defaultValue is not a T.
            return (T)defaultValue;
        }

        /// <summary>Parses a drive's media type from the start of its media type description.</summary>
        /// <param name="mediaType">The drive's media type value.</param>
        /// <returns>A value indicating the Media Type of the drive.</returns>
        public static DiskDriveMediaType ParseDriveMediaType(object mediaType)
        {
            // Checks are ordered and use prefixes, so the first matching prefix decides the type.
            if (mediaType != null)
            {
                // StartsWith here uses the current culture and is case-sensitive.
                if (mediaType.ToString().StartsWith("External"))
                {
                    return DiskDriveMediaType.ExternalHardDrive;
                }

                if (mediaType.ToString().StartsWith("Removable"))
                {
                    return DiskDriveMediaType.RemovableMedia;
                }

                if (mediaType.ToString().StartsWith("Fixed"))
                {
                    return DiskDriveMediaType.FixedHardDrive;
                }

                // This check only returns the same result as the fallback below.
                if (mediaType.ToString().Contains("Unknown"))
                {
                    return DiskDriveMediaType.Unknown;
                }
            }

            return DiskDriveMediaType.Unknown;
        }
    }
}
