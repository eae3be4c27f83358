/*
 * Accepts LogStruct entries, takes group, client and service names, and exposes SessionGuid.
 */
using System;

namespace IUpdateLib
{

    public interface ILoger
    {
        void Log(LogStruct logStruct);
        void SetAddParams(String groupid, String klientid, String serv1name);
        String SessionGuid
        {
            get;
        }
    }
}
