/*
 * Holds an info object with Boolean-returning DeSerialize and Serialize, plus per-file UnsetTemp
 * and TempClear.
 */
using System;

namespace IUpdateLib
{
    public interface IInfoDescriptor
    {
        UpdateLib.info Info
        {
            get;
            set;
        }

        System.Boolean DeSerialize();
        System.Boolean Serialize();
        void UnsetTemp(String file);
        void TempClear();
    }
}
