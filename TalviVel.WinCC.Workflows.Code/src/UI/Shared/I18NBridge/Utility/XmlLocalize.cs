using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace TalviVel.UI.Shared.I18NBridge.Utility
{
    /// <summary>
    /// Turns a message from the agent into its text. The agent sends plain text or an XML I18N
    /// message: a root element with "id" and "severity" attributes, a "text" element holding the
    /// message text with {0}-style places, and one "param" element per parameter.
    /// </summary>
    public static class XmlLocalize
    {
        /// <summary>
        /// Text that is not XML is returned as it is. The parameters are formatted for the given
        /// culture; the text can be prefixed with the severity and the message id.
        /// </summary>
        public static string translateXML(string culture, bool showSeverity, string message, bool showId)
        {
            if (string.IsNullOrEmpty(message) || !message.TrimStart().StartsWith("<"))
            {
                return message;
            }

            XElement root;
            try
            {
                root = XElement.Parse(message);
            }
            catch (XmlException)
            {
                return message;
            }

            object[] parameters = root.Elements("param").Select(param => (object)param.Value).ToArray();
            string text = string.Format(CultureInfo.GetCultureInfo(culture), (string)root.Element("text") ?? string.Empty, parameters);
            if (showId)
            {
                text = "[" + (string)root.Attribute("id") + "] " + text;
            }
            if (showSeverity)
            {
                text = (string)root.Attribute("severity") + ": " + text;
            }
            return text;
        }
    }
}
