/*
 * Represents an application version as major, minor, an optional minor letter, a revision and an
 * optional service-pack letter. It can be read from XML attributes, from a dotted display string
 * or from a file's product version. Letters are stored as strings mapped from numbers, 1 to "A"
 * and 0 to empty. Equality and hashing use major, minor, the minor letter ignoring case, and
 * revision, but leave out the service pack. ToString renders the parts chosen by a VersionFormat.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text;
using System.Xml.Serialization;
using DraneTia.Installer.SPInstaller.Properties;

namespace DraneTia.Installer.SPInstaller.Core
{
	[XmlRoot( "version" )]
	public sealed class ApplicationVersion
	{
		public ApplicationVersion()
		{
		}

		[XmlAttribute( "major" )]
		public int Major { get; set; }

		[XmlAttribute( "minor" )]
		public int Minor { get; set; }

		[XmlAttribute( "minor2" )]
		public string Minor2 { get; set; }

		[XmlAttribute( "revision" )]
		public int Revision { get; set; }

		[XmlAttribute( "servicePack" )]
		public string ServicePack { get; set; }

		public static ApplicationVersion FromDisplayVersion( string displayVersion )
		{
			if ( displayVersion == null ) throw new ArgumentNullException( "displayVersion" );

			ApplicationVersion version = new ApplicationVersion();
			// Example: "9.0.512" splits into 9, 0 and "512". The third part is longer than two
			// digits, so its last two digits become Revision 12 and the leading "5" becomes Minor2
			// "E". "9.0.3" gives Minor2 "" and Revision 3. Missing parts stay 0, and parts that do
			// not parse become 0.
			string[] parts = displayVersion.Split( '.' );

			version.Major = StringToInt( parts[0] );

			if ( parts.Length >= 2 )
			{
				version.Minor = StringToInt( parts[1] );
			}

			if ( parts.Length >= 3 )
			{
				string rev = parts[2];

				if ( rev.Length > 2 )
				{
					string minor = rev.Substring( 0, rev.Length - 2 );
					string revision = rev.Substring( rev.Length - 2 );
					version.Minor2 = NumToChar( StringToInt( minor ) );
					version.Revision = StringToInt( revision );
				}
				else
				{
					version.Minor2 = "";
					version.Revision = StringToInt( rev );
				}
			}
			return version;
		}

		[SuppressMessage( "Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands" )]
		public static ApplicationVersion FromFileVersion( FileVersionInfo versionInfo )
		{
			if ( versionInfo == null ) throw new ArgumentNullException( "versionInfo" );

			return FromFileVersionInternal( versionInfo.ProductMajorPart, versionInfo.ProductMinorPart, versionInfo.ProductBuildPart );
		}

		private static ApplicationVersion FromFileVersionInternal( int major, int minor, int build )
		{
			ApplicationVersion version = new ApplicationVersion();

			version.Major = major;
			// The product minor part holds both the minor number and the letter: 5 gives Minor 0
			// and Minor2 "E", and 102 gives Minor 1 and Minor2 "B".
			version.Minor = minor / 100;
			version.Minor2 = NumToChar( minor % 100 );

			// An empty Minor2 compares below "E", so 9.0 without a letter takes the first branch.
			// Example: build 12000 on major 8 gives Revision 12 and no service pack, while build
			// 1203 on 9.0E gives Revision 12 and ServicePack "C".
			if ( version.Major < 9 || (version.Major == 9 && version.Minor == 0 && String.Compare( version.Minor2, "E", StringComparison.OrdinalIgnoreCase ) < 0 ) )
			{
				version.Revision = build / 1000;
				version.ServicePack = null;
			}
			else
			{
				version.Revision = build / 100;
				version.ServicePack = NumToChar( build % 100 );
			}

			return version;
		}

		public override bool Equals( object obj )
		{
			ApplicationVersion version = obj as ApplicationVersion;

			if ( version == null ) return base.Equals( obj );

			return Major == version.Major && Minor == version.Minor && String.Equals( Minor2, version.Minor2, StringComparison.OrdinalIgnoreCase ) && Revision == version.Revision;
		}

		public override int GetHashCode()
		{
			return Major.GetHashCode() ^ Minor.GetHashCode() ^ (Minor2 ?? "").ToUpperInvariant().GetHashCode() ^ Revision.GetHashCode();
		}

		public override string ToString()
		{
			return ToString( VersionFormat.Version );
		}

		public string ToString( VersionFormat format )
		{
			StringBuilder sb = new StringBuilder();

			if ( format == VersionFormat.Version || format == VersionFormat.All )
			{
				sb.AppendFormat( CultureInfo.InvariantCulture, "{0}.{1}{2}", Major, Minor, FormatVersionLetter( Minor2 ) );
				// A revision of 0 is left out, so 9.0E with no revision renders as "9.0E".
				if ( Revision > 0 )
				{
					sb.Append( ' ' ).Append( Resources.Revision ).Append( Revision.ToString( CultureInfo.InvariantCulture ) );
				}
			}

			if ( !String.IsNullOrEmpty( ServicePack ) )
			{
				if ( format == VersionFormat.ServicePack || format == VersionFormat.All )
				{
					if ( sb.Length > 0 ) sb.Append( ' ' );

					// Only the All format labels the service-pack letter; the ServicePack format
					// writes the letter alone.
					if ( format == VersionFormat.All ) sb.Append( Resources.ServicePack ).Append( ' ' );

					sb.Append( FormatVersionLetter( ServicePack ) );
				}
			}

			return sb.ToString();
		}

		private static int StringToInt( string text )
		{
			int value;
			return Int32.TryParse( text, out value ) ? value : 0;
		}


		private static string NumToChar( int num )
		{
			return num == 0 ? "" : ((char) ('A' + num - 1)).ToString();
		}

		private static string FormatVersionLetter( string letter )
		{
			return letter == null ? "" : letter.ToUpper( CultureInfo.CurrentCulture );
		}
	}
}
