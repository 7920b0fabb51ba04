/*
 * Pairs a display name with a culture name. Two instances are equal when their culture names match
 * exactly, and ToString shows the display name.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace DraneTia.Installer.SPInstaller.Core
{
	public sealed class Language
	{
		public Language( string description, string cultureName )
		{
			if ( description == null ) throw new ArgumentNullException( "description" );
			if ( cultureName == null ) throw new ArgumentNullException( "cultureName" );

			Description = description;
			CultureName = cultureName;
		}

		public string Description { get; private set; }
		public string CultureName { get; private set; }
		/// <summary>
		/// Looked up on each read, so an unknown culture name throws here rather than in the
		/// constructor.
		/// </summary>
		public CultureInfo Culture { get { return CultureInfo.GetCultureInfo( CultureName ); } }

		public override string ToString()
		{
			return Description;
		}

		public override bool Equals( object obj )
		{
			Language language = obj as Language;

			// Any argument that is not a Language falls back to reference equality.
			if ( language == null ) return base.Equals( obj );

			return CultureName.Equals( language.CultureName, StringComparison.Ordinal );
		}

		public override int GetHashCode()
		{
			return CultureName.GetHashCode();
		}
	}
}
