// Stand-in for the outside configuration library, which no package registry serves. It holds
// only the member that this library calls; the real configuration assembly can take its place.
using System;

namespace Sage.Configuration
{
	/// <summary>
	/// Gives the location of the shared configuration folder.
	/// </summary>
	public static class LibraryManager
	{
		/// <summary>
		/// The folder named by the SHARED_CONFIG_LOCATION environment variable when it is set,
		/// and otherwise the machine's common application data folder.
		/// </summary>
		public static string SharedConfigLocation
		{
			get
			{
				string location = Environment.GetEnvironmentVariable("SHARED_CONFIG_LOCATION");
				if (string.IsNullOrEmpty(location))
					location = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
				return location;
			}
		}
	}
}
