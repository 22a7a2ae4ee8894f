/*
 * Pairs an enumeration member with the raw text it came from, so text that names no member is kept
 * as an unknown value instead of failing. ParseMember turns text into a member or null, and Parse
 * swallows parse failures. LocalizedText looks up display text for a known member and falls back
 * to the raw text otherwise. Equality and hashing use both the member and the raw text.
 */
using System;

namespace TalviVel.UI.Shared.Business
{
    [Serializable]
    public abstract class EnumeratedType : BusinessObject
    {
        protected object enumerationValue;
        /// <summary>
        /// The constructor rejects null here, and GetHashCode relies on that.
        /// </summary>
        protected string originalValue;

        protected EnumeratedType(object enumerationValue, string originalValue)
        {
            if (originalValue == null) {
                throw new ArgumentNullException("originalValue");
            }

            this.enumerationValue = enumerationValue;
            this.originalValue = originalValue;
        }

        public object EnumerationValue { get { return this.enumerationValue; } }
        public string OriginalValue { get { return this.originalValue; } }
        public bool IsUnknown { get { return this.enumerationValue == null; } }

        public string LocalizedText
        {
            get {
                if (IsUnknown) {
                    return this.originalValue;
                }

                // The cast unboxes to int, so this assumes an enum whose underlying type is int.
                return EnumTextProvider.GetText(this.enumerationValue.GetType(), (int)this.enumerationValue);
            }
        }

        /// <summary>
        /// The member of TEnum that the text names (case ignored), or null when it names none, so
        /// that the value reads as unknown.
        /// </summary>
        protected static object ParseMember<TEnum>(string value) where TEnum : struct
        {
            // The -1 fallback catches text that fails to parse, and IsDefined also rejects
            // unlisted numbers such as "99" or flag combinations such as "A,B", which Enum.Parse
            // accepts.
            TEnum member = Parse(value, (TEnum)Enum.ToObject(typeof(TEnum), -1));
            return Enum.IsDefined(typeof(TEnum), member) ? (object)member : null;
        }

        protected static T Parse<T>(string value, T defaultValue)
        {
            T result = defaultValue;

            try {
                // Enum.Parse throws on null, empty or unmatched text, and the catch leaves the
                // default in place.
                result = (T)Enum.Parse(typeof(T), value, ignoreCase: true);
            } catch {
                //Ignore
            }

            return result;
        }

        public override bool Equals(object obj)
        {
            EnumeratedType that = obj as EnumeratedType;
            // The cast to object avoids recursing into the overloaded == operator.
            if ((object)that == null) {
                return false;
            }

            // The text comparison is case-sensitive, so "Red" and "red" are unequal even when both
            // parse to the same member.
            return (object.Equals(this.enumerationValue, that.enumerationValue) && object.Equals(this.originalValue, that.originalValue));
        }

        public static bool operator ==(EnumeratedType a, EnumeratedType b)
        {
            // If both are null, or both are same instance, return true.
            if (object.ReferenceEquals(a, b)) {
                return true;
            }

            // If one is null, but not both, return false.
            if (((object)a == null) || ((object)b == null)) {
                return false;
            }

            // Return true if the fields match:
            return a.Equals(b);
        }

        public static bool operator !=(EnumeratedType a, EnumeratedType b)
        {
            return !(a == b);
        }

        public override int GetHashCode()
        {
            return (this.enumerationValue == null ? 0 : this.enumerationValue.GetHashCode()) ^ this.originalValue.GetHashCode();
        }

        public override string ToString()
        {
            // A null member concatenates as empty, so unknown text "purple" prints as "(purple)".
            return this.enumerationValue + "(" + this.originalValue + ")";
        }
    }
}
