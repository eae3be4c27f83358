/*
 * Log categories sent to the web log service, XML-serialized under a fixed namespace.
 */
using System.Xml.Serialization;

namespace UpdaterForUpdater
{
	/*Typy loga*/
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
	public enum LogType
	{
		ERROR,
		INFO,
		WARNING,
		DOWN,
		FILE,
		SUCCESS,
		START,
		SELF
	}
}
