/*
 * Declares the web service calls: fetch the current VersionInfo for a group and client, download
 * one file of a version, and save the version description.
 */
namespace IUpdateLib
{
    public interface IRemoteOperations
    {
        UpdateLib.WebReference.VersionInfo GetActualVersion(string idgrupy, string idklienta);
        void GetFile(string baseDir, string file, string group, string client, string MajorVersion, string MinorVersion, string BuildNumber);
        void GetVersionDescription(string baseDir, string idgrupy, string idklienta, UpdateLib.WebReference.VersionInfo vi);
    }
}
