/*
 * Holds one log entry's fields and formats them as a single '+'-separated line for the local log
 * file. Loger also copies these fields one by one into the remote log record. The three
 * constructors fill fewer and fewer fields, and any field they skip is set to an empty string.
 */
using System;

namespace IUpdateLib
{
  public class LogStruct {
    public LogStruct.errorType etype;
    /// <summary>
    /// The initializer runs before any constructor body, so this records when the object was
    /// created, not when it is written.
    /// </summary>
    public System.DateTime date = System.DateTime.Now;
    public string method;
    public string myMessage;
    public string stack;
    public string majorVersion;
    public string minorVersion;
    public string buildNumber;
    public string filename;
    public string sesionguid;

    public LogStruct(
      string sguid,
      LogStruct.errorType et,
      string method,
      string mymessage,
      string stack,
      string filename,
      string majorVersion,
      string minorVersion,
      string buildNumber)
    {
      this.etype = et;
      this.method = method;
      this.myMessage = mymessage;
      this.stack = stack;
      this.majorVersion = majorVersion;
      this.minorVersion = minorVersion;
      this.buildNumber = buildNumber;
      this.filename = filename;
      this.sesionguid = sguid;
    }

    /// <summary>
    /// The version fields become empty strings, so they show up as empty slots between separators
    /// in ToString.
    /// </summary>
    public LogStruct(
      string sguid,
      LogStruct.errorType et,
      string method,
      string mymessage,
      string stack,
      string filename)
    {
      this.etype = et;
      this.method = method;
      this.myMessage = mymessage;
      this.stack = stack;
      this.majorVersion = "";
      this.minorVersion = "";
      this.buildNumber = "";
      this.filename = filename;
      this.sesionguid = sguid;
    }

    /// <summary>
    /// Creates a blank INFO entry with only the session guid set; the public fields can be filled
    /// in afterwards.
    /// </summary>
    public LogStruct(string sguid)
    {
      this.etype = LogStruct.errorType.INFO;
      this.method = "";
      this.myMessage = "";
      this.stack = "";
      this.majorVersion = "";
      this.minorVersion = "";
      this.buildNumber = "";
      this.filename = "";
      this.sesionguid = sguid;
    }

    /// <summary>
    /// The field order differs from the constructors: date, guid, type, message, method, file, the
    /// three versions, then stack. A '+' inside any text is not escaped, and a null session guid
    /// makes this throw.
    /// </summary>
    public override string ToString() => this.date.ToString() + "+" + this.sesionguid.ToString() + "+" + this.etype.ToString() + "+" + this.myMessage + "+" + this.method + "+" + this.filename + "+" + this.majorVersion + "+" + this.minorVersion + "+" + this.buildNumber + "+" + this.stack;

    public enum errorType
    {
      ERROR,
      INFO,
      WARNING,
      DOWN,
      FILE,
      SUCCESS,
      START,
      SELF,
      IMPORTANTINFO,
    }
  }
}
