/*
 * Gets an enum value's name from a per-type cache of Enum.GetNames, indexing that array by the
 * value, so values must run 0, 1, 2 in order.
 */
using System;
using System.Collections.Generic;

public static class EnumNames
{
    private static Dictionary<Type, string[]> names = new Dictionary<Type, string[]>();

    public static string GetName(this Enum enumer)
    {
        Type key = enumer.GetType();

        if (!names.ContainsKey(key))
        {
            string[] value = Enum.GetNames(key);
            names.Add(key, value);
        }

        return names[key][(int)(object)enumer];
    }
}
