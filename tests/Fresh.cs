using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test starts from an empty engine, empty PlayerPrefs and no singletons left from another test.
/// </summary>
public static class Fresh
{
    public static void Reset()
    {
        EngineHost.Reset();
        PlayerPrefs.DeleteAll();
        foreach (System.Type t in typeof(Debugger).Assembly.GetTypes())
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (f.FieldType == t && !f.IsInitOnly && !f.IsLiteral) f.SetValue(null, null);
            }
        }
    }
}
