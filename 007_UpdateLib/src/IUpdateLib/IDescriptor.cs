/*
 * Holds a Program object with Boolean-returning DeSerialize and Serialize operations.
 */
using System;

namespace IUpdateLib
{
    public interface IDescriptor
    {
        UpdateLib.Program Program { get; set; }

        System.Boolean DeSerialize();
        System.Boolean Serialize();
    }
}
