/*
 * Chooses the UI language at startup from a fixed list and applies localized resources to Windows
 * Forms controls. The constructor fills the list before it chooses a default, because the default
 * is searched for in that list, and then sets the current thread's UI culture to the default.
 * ApplyResources loads the resources for a control's own type and applies them to the control and,
 * by name, to its children.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DraneTia.Installer.SPInstaller.Controls;

namespace DraneTia.Installer.SPInstaller.Core
{
	public sealed class LanguageController
	{
		public LanguageController()
		{
			Languages = new List<Language>();
			Languages.Add( new Language( "Nederlands", "nl" ) );
			Languages.Add( new Language( "English", "en" ) );

			SetDefaultLanguage();
			SetActiveLanguage( DefaultLanguage );
		}

		public IList<Language> Languages { get; private set; }
		public Language DefaultLanguage { get; private set; }

		[SuppressMessage( "Microsoft.Performance", "CA1822:MarkMembersAsStatic" )]
		public void SetActiveLanguage( Language language )
		{
			if ( language == null ) throw new ArgumentNullException( "language" );

			Thread.CurrentThread.CurrentUICulture = language.Culture;
		}

		public static void ApplyResources( Control control )
		{
			if ( control == null ) throw new ArgumentNullException( "control" );

			ComponentResourceManager resources = new ComponentResourceManager( control.GetType() );
			resources.ApplyResources( control, "$this" );
			ApplyResourcesToSubControls( control, resources );
		}

		private static void ApplyResourcesToSubControls( Control control, ComponentResourceManager resources )
		{
			foreach ( Control subControl in control.Controls )
			{
				ILanguageAwareControl languageAwareSubControl = subControl as ILanguageAwareControl;

				if ( languageAwareSubControl != null )
				{
					languageAwareSubControl.ApplyResources();
				}
				else
				{
					// Children are looked up by their Name in the parent's resources. Only Panels
					// are descended into, and controls that handle their own language apply their
					// own resources instead.
					resources.ApplyResources( subControl, subControl.Name );

					if ( subControl is Panel )
					{
						ApplyResourcesToSubControls( subControl, resources );
					}
				}
			}
		}

		private void SetDefaultLanguage()
		{
			// Find language based on current culture.
			CultureInfo initialCulture = Thread.CurrentThread.CurrentUICulture;

			// Matching the parent culture too lets a regional culture pick its neutral language;
			// for example "nl-BE" matches "nl".
			Language defaultLanguage = Languages.FirstOrDefault( l => l.Culture.Equals( initialCulture ) || l.Culture.Equals( initialCulture.Parent ) );

			if ( defaultLanguage != null )
			{
				DefaultLanguage = defaultLanguage;
				return;
			}

			// When no language can be found use the first language.
			DefaultLanguage = Languages[0];
			// The thread culture is switched only in this fallback case, since a match already
			// agrees with the current culture.
			Thread.CurrentThread.CurrentUICulture = Languages[0].Culture;
		}
	}
}
