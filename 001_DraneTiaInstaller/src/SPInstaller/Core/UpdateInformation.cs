/*
 * Describes an update read from an XML document with an "update" root. The document holds the
 * executable name, the version attributes, a product id and repeated language elements.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace DraneTia.Installer.SPInstaller.Core
{
	[XmlRoot( "update" )]
	public sealed class UpdateInformation
	{
		public UpdateInformation()
		{
			Languages = new List<string>();
		}

		[XmlElement( "exeName" )]
		public string ExeName { get; set; }

		[XmlElement( "version" )]
		public ApplicationVersion Version { get; set; }

		[XmlElement( "productId" )]
		public Guid ProductId { get; set; }

		/// <summary>
		/// Each language is its own "language" element directly under the root, with no wrapping
		/// list element.
		/// </summary>
		[SuppressMessage( "Microsoft.Design", "CA1002:DoNotExposeGenericLists" )]
		[SuppressMessage( "Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly" )]
		[XmlElement( "language" )]
		public List<string> Languages { get; set; }

		public static UpdateInformation Load( Stream stream )
		{
			XmlSerializer serializer = new XmlSerializer( typeof (UpdateInformation) );
			// A document that contains a DTD is rejected rather than processed, and no external
			// resources are resolved. The reader leaves the caller's stream open.
			XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
			using ( XmlReader reader = XmlReader.Create( stream, settings ) )
			{
				return (UpdateInformation) serializer.Deserialize( reader );
			}
		}
	}
}
