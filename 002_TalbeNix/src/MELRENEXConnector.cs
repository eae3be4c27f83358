/*
 * Declares five delegate types, each taking one string, with missing-XML-comment warning 1591
 * switched off around them.
 */
#pragma warning disable 1591

namespace TalbeNix {
    public delegate bool dChangeEncoding(string param);
    /// <summary>
    /// Only this delegate returns a Hashtable; the other four return bool.
    /// </summary>
    public delegate System.Collections.Hashtable dGetStatus(string param);
    public delegate bool dRunWorkerNow(string param);
    public delegate bool dSetCulture(string param);
    public delegate bool dSetParams(string param);
}

#pragma warning restore 1591
