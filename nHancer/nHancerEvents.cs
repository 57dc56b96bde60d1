using System;
using nHancer.AppData;
using nHancer.XML;

namespace nHancer
{
	/// <summary>Another profile (or the global settings) was selected.</summary>
	public class ApplicationChangedEventArgs : EventArgs
	{
		private readonly bool global;
		private readonly AppDefinition newApp;

		/// <summary>
		/// The values are fixed at construction and can only be read afterwards.
		/// </summary>
		public ApplicationChangedEventArgs(bool global, AppDefinition newApp)
		{
			this.global = global;
			this.newApp = newApp;
		}

		/// <summary>The global settings are selected.</summary>
		public bool Global
		{
			get { return global; }
		}

		/// <summary>The selected profile; null for the global settings.</summary>
		public AppDefinition NewApp
		{
			get { return newApp; }
		}
	}

	/// <summary>The settings being edited changed (or have to be shown again).</summary>
	public class ActiveSettingChangedEventArgs : EventArgs
	{
		private readonly bool isGlobal;
		private readonly Settings settings;
		private readonly AppDefinition appDefinition;

		/// <summary>
		/// The sender sets isGlobal from reference identity with nHancerMain.BaseSettings, not by
		/// comparing values. settings can be null when no profile is selected, and the main handler
		/// then does nothing.
		/// </summary>
		public ActiveSettingChangedEventArgs(bool isGlobal, Settings settings, AppDefinition appDef)
		{
			this.isGlobal = isGlobal;
			this.settings = settings;
			this.appDefinition = appDef;
		}

		/// <summary>The settings are the global ones.</summary>
		public bool IsGlobal
		{
			get { return isGlobal; }
		}

		/// <summary>The settings being edited.</summary>
		public Settings Settings
		{
			get { return settings; }
		}

		/// <summary>The profile being edited; null for the global settings.</summary>
		public AppDefinition AppDefinition
		{
			get { return appDefinition; }
		}
	}

	/// <summary>The global values in the registry were changed from outside.</summary>
	public class GlobalSettingRegChangedEventArgs : EventArgs
	{
		/// <summary>
		/// This carries no data. Receivers reload the global values from the registry themselves.
		/// </summary>
		public GlobalSettingRegChangedEventArgs()
		{
		}
	}

	/// <summary>A profile file (nvapps.xml) was changed from outside.</summary>
	public class XMLRepositoryChangedEventArgs : EventArgs
	{
		private readonly XMLStorage storage;

		/// <summary>
		/// storage is the instance whose file watcher fired, and the handler reads that file again.
		/// </summary>
		public XMLRepositoryChangedEventArgs(XMLStorage storage)
		{
			this.storage = storage;
		}

		/// <summary>The storage of the changed file.</summary>
		public XMLStorage Storage
		{
			get { return storage; }
		}
	}
}
