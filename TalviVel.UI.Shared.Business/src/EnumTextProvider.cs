using System;
using TalviVel.UI.Shared.Resources;

namespace TalviVel.UI.Shared.Business
{
    /// <summary>
    /// Gives the localized display text of an enum value.
    /// </summary>
    public static class EnumTextProvider
    {
        /// <summary>
        /// Looks up "&lt;Type&gt;_&lt;Member&gt;" (a nested type is written "Outer_Inner") in the
        /// business texts; the member name (or the number of an undefined value) where no text is
        /// written.
        /// </summary>
        public static string GetText(Type enumType, int value)
        {
            if (enumType == null)
            {
                throw new ArgumentNullException("enumType");
            }

            string memberName = Enum.GetName(enumType, value);
            if (memberName == null)
            {
                return value.ToString();
            }

            string typeName = enumType.DeclaringType == null ? enumType.Name : enumType.DeclaringType.Name + "_" + enumType.Name;
            return BusinessText.GetString(typeName + "_" + memberName) ?? memberName;
        }
    }
}
