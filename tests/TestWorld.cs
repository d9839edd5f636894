using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A fresh engine world for each test, as a newly started game has it: its own PlayerPrefs folder, the start's
// build list, and the scripts' static fields back at their first values.
public abstract class TestWorld : IDisposable
{
    static Dictionary<FieldInfo, object> firstValues;

    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

    protected TestWorld()
    {
        Directory.CreateDirectory(dataPath);
        Engine.Reset(dataPath);
        RestoreStatics();
        Scenes.Register();
    }

    static void RestoreStatics()
    {
        if (firstValues == null)
            firstValues = typeof(PlayerBehaviour).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition)
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => Copy(f.GetValue(null)));
        foreach (KeyValuePair<FieldInfo, object> first in firstValues) first.Key.SetValue(null, Copy(first.Value));
    }

    // Lists and arrays are copied, so what a test adds to one is not there for the next.
    static object Copy(object value)
    {
        if (value is Array array) return array.Clone();
        if (value is IList list && value.GetType().IsGenericType) return Activator.CreateInstance(value.GetType(), list);
        return value;
    }

    public void Dispose()
    {
        Engine.Reset();
        Directory.Delete(dataPath, true);
    }
}
