// Stand-in for the Util namespace of the maker's GoSign client SDK (Com.Dallanix.ADSS.Client.API,
// not in the repo), written from its callers in 005's MelvoraIntegration.
using System.Text;
using System.Xml;

namespace Com.Dallanix.ADSS.Client.API.Util
{
    public static class Util
    {
        /// <summary>The element's markup (no XML declaration) as UTF-8 bytes, without a byte order mark.</summary>
        public static byte[] XmlElementToByte(XmlElement element)
        {
            return new UTF8Encoding(false).GetBytes(element.OuterXml);
        }

        // Helpers for the SDK's own XML: a null value writes nothing.
        internal static void SetAttribute(XmlElement element, string name, string value)
        {
            if (value != null)
                element.SetAttribute(name, value);
        }

        internal static XmlElement AddElement(XmlNode parent, string name)
        {
            XmlDocument doc = parent as XmlDocument ?? parent.OwnerDocument;
            return (XmlElement)parent.AppendChild(doc.CreateElement(name));
        }

        internal static void AddText(XmlElement parent, string name, string text)
        {
            if (text != null)
                AddElement(parent, name).InnerText = text;
        }
    }
}
