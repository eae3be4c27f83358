using System;
using System.Globalization; 
using System.Reflection; 
using System.Resources; 
namespace FenriRen
{
	/// <summary>
	/// Provides functionality for handling resources in assembly.
	/// </summary>
	public class CustomResources
	{
		/// <summary>
		/// All lookups use the single resource base "FenriRen.LanguageResources" in this
		/// assembly.
		/// </summary>
		private ResourceManager rm;
	/// <summary>
	/// Creates a new instance of the CustomResources class
	/// </summary> 
		public CustomResources() 
		{ 
			rm = new ResourceManager("FenriRen.LanguageResources", Assembly.GetExecutingAssembly()); 
		} 
		/// <summary>
		/// Retrives a string resource for the specified key, if not found returns empty string.
		/// </summary>
		/// <param name="key">The key value to search.</param>
		/// <returns>A string containing the requested resource or empty string.</returns>
		public string GetString(string key) 
		{ 
			// A missing key gives null from ResourceManager; it is turned into an empty string so
			// callers can assign the result to Text without null checks.
			string str = rm.GetString(key);
			if (str != null)
				return str;
			return "";
		} 
		/// <summary>
		/// Retrives a resource by a specified name.
		/// </summary>
		/// <param name="name">The name value to search.</param>
		/// <returns>An object containing the requested resource.</returns>
		public object GetObject(string name) 
		{ 
			return rm.GetObject(name); 
		} 
	
		/// <summary>
		/// Retrives a resource by a specified name rquested by a specified culture.
		/// </summary>
		/// <param name="name">The name value to search.</param>
		/// <param name="info">Culture of the resource to be retrived.</param>
		/// <returns>A string containing the requested resource.</returns>
		public object GetObject(string name, CultureInfo info) 
		{ 
			// Passing a culture asks for that culture's resources, falling back along the parent
			// cultures.
			return rm.GetObject(name, info); 
		}
		
		/// <summary>
		/// Returns the value of the specified string resource for specified culture, if not found returns empty string.
		/// </summary>
		/// <param name="key">The key value to search.</param>
		/// <param name="ci">Culture of the resource to be retrived.</param>
		/// <returns>A string containing the requested resource or empty string.</returns>
		public string GetString(string key, CultureInfo ci) 
		{ 
			string str = rm.GetString(key, ci);
			if (str != null)
				return str;
			return "";
		} 

		/// <summary>
		/// Retrieves the resource set for a particular culture.
		/// </summary>
		/// <param name="ci">The culture to use.</param>
		/// <param name="par1">true to load the resource set, if it has not been loaded yet; otherwise, false.</param>
		/// <param name="par2">true if resource loaded when unentered culture; otherwise, false.</param>
		/// <returns>The localized resource set for an object, or null if the instance of ResourceManager was not created by using the ResourceManager.ResourceManager(System.Type) constructor.</returns>
		public System.Resources.ResourceSet GetResourceSet(CultureInfo ci, bool par1, bool par2) 
		{ 
			// par1 loads the set if it is not loaded yet; par2 allows falling back to parent
			// cultures.
			return rm.GetResourceSet(ci,par1,par2); 
		} 
	}
}
