/*
 * Writes a Wsi18NHeader to a MemoryStream with DataContractSerializer and reads it back. Locale,
 * TimeZone and one preference holding a raw XML element in its own namespace must all survive.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Xml;

using Xunit;

namespace DraneTia.EBanking.WebServices.Contracts.Tests
{
    public class Wsi18NHeaderTests
    {
        [Fact]
        public void Header_RoundTripsLocaleTimeZoneAndPreferenceElement()
        {
            var document = new XmlDocument();
            document.LoadXml( "<p:currency xmlns:p=\"urn:preferences\">EUR</p:currency>" );
            var header = new Wsi18NHeader { Locale = "nl-NL", TimeZone = "CET" };
            // Preferences is used without being assigned, so a new header must already create the
            // collection.
            header.Preferences.Add( new Wsi18NPreference { PreferenceElement = document.DocumentElement } );

            var serializer = new DataContractSerializer( typeof( Wsi18NHeader ) );
            var stream = new MemoryStream();
            serializer.WriteObject( stream, header );
            // Rewinding is needed: without it ReadObject would start at the end of the stream.
            stream.Position = 0;
            var copy = (Wsi18NHeader)serializer.ReadObject( stream );

            Assert.Equal( "nl-NL", copy.Locale );
            Assert.Equal( "CET", copy.TimeZone );
            var preference = Assert.Single( copy.Preferences );
            // XmlElement has no value equality, so the elements are compared as OuterXml text,
            // prefix and namespace declaration included.
            Assert.Equal( document.DocumentElement.OuterXml, preference.PreferenceElement.OuterXml );
        }
    }
}
