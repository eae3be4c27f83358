using System;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace TalbeNix
{
	/// <summary>
	/// Provides the texts of the library (log messages, mail headers) from the assembly's
	/// "TalbeNix.LanguageResources"; a missing key gives an empty string.
	/// </summary>
	public class CustomResourcesLib
	{
		private ResourceManager rm;

		public CustomResourcesLib()
		{
			rm = new ResourceManager("TalbeNix.LanguageResources", Assembly.GetExecutingAssembly());
		}

		public string GetString(string key)
		{
			string str = rm.GetString(key);
			if (str != null)
				return str;
			return "";
		}

		public string GetString(string key, CultureInfo ci)
		{
			string str = rm.GetString(key, ci);
			if (str != null)
				return str;
			return "";
		}
	}
}
