/*
 * Wraps a ResourceManager over the executing assembly's language resources so callers can look up
 * localized strings and objects, for the current UI culture or a given one. A missing string key
 * comes back as an empty string rather than null.
 */
using System;
using System.Resources;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;

namespace MELRENEXInstallation
{
	public class CustomResources
	{
		private ResourceManager rm = null;

		public CustomResources() 
		{
			rm = new System.Resources.ResourceManager("MELRENEXParamsMigration.LanguageResources", Assembly.GetExecutingAssembly());
		}

		public String GetString(String key)
		{
			String result = rm.GetString(key);
			if(result != null)
				return result;
			else
				return "";
		}

		public String GetString(String key, CultureInfo ci)
		{
			String result = rm.GetString(key, ci);
			if(result != null)
				return result;
			else
				return "";
		}

		public object GetObject(string name)
		{
			return rm.GetObject(name);
		}

		public object GetObject(string name, CultureInfo info)
		{
			return rm.GetObject(name, info);
		}

		public System.Resources.ResourceSet GetResourceSet(CultureInfo ci, bool par1, bool par2)
		{
			return rm.GetResourceSet(ci, par1, par2);
		}
	}
}
