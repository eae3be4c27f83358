/*
 * Exposes three static Hashtables shared across the assembly. Each stays null until assigned.
 */
using System.Collections;

internal class SharedTables
{
    internal static Hashtable FirstTable;
    internal static Hashtable SecondTable;
    internal static Hashtable ThirdTable;
}
