using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace DraneTia.EBanking.WebServices.Contracts
{
    /// <summary>
    /// Message containing I18N preference
    /// </summary>
    [DataContract( Name = "international", Namespace = "http://www.w3.org/2005/09/ws-i18n" )]
    public sealed class Wsi18NHeader
    {
        /// <summary>
        /// The preferred locale to be used for exception messages due to SOAP fault.
        /// </summary>
        [DataMember( Name = "locale", Order = 0 )]
        public string Locale { get; set; }

        /// <summary>
        /// The preferred timezone name
        /// </summary>
        [DataMember( Name = "timezone", Order = 1 )]
        public string TimeZone { get; set; }
        
        /// <summary>
        /// List of xml preference elements
        /// </summary>
        [DataMember( Name = "preferences", Order = 2 )]
        public IList<Wsi18NPreference> Preferences { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public Wsi18NHeader()
        {
            // The setter is private, so this list is created at construction. Callers add
            // preferences to it instead of replacing it.
            Preferences = new List<Wsi18NPreference>();
        }
    }

    /// <summary>
    /// Holds one raw XML element, so preference content of any shape passes through without a
    /// schema.
    /// </summary>
    public sealed class Wsi18NPreference : IXmlSerializable
    {
        public XmlNode PreferenceElement { get; set; }

        public XmlSchema GetSchema()
        {
            // Returning null follows the IXmlSerializable convention for types that provide no
            // schema.
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            var document = new XmlDocument();
            // The reader stands on the element the serializer wrote around WriteXml's output; the
            // preference element is the one inside it. ReadNode consumes that whole element, and
            // ReadEndElement the wrapper, which leaves the reader after it as the serializer expects.
            reader.ReadStartElement();
            reader.MoveToContent();
            PreferenceElement = document.ReadNode( reader );
            reader.ReadEndElement();
        }

        public void WriteXml(XmlWriter writer)
        {
            // Writes the stored node exactly as read. PreferenceElement must be set before
            // serializing.
            PreferenceElement.WriteTo( writer );
        }
    }
}
