/*
 * Declares how the updater stops and starts the application and its Windows service, each call
 * taking file or executable names and a VersionInfo.
 */
namespace IUpdateLib
{
    public interface IAppOperations
    {
        void ApplicationStop(string filename, UpdateLib.WebReference.VersionInfo vi);
        void ApplicationStart(string baseDir, string filename, string filenamealt, UpdateLib.WebReference.VersionInfo vi, bool mainapp, bool t);
        void ServiceStop(string filename, string execname, UpdateLib.WebReference.VersionInfo vi);
        void ServiceStart(string filename, UpdateLib.WebReference.VersionInfo vi);
    }
}
