using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test starts as a fresh start of the game would: a reset world, the game's static fields back
/// at their initial values, the stand-ins' kept state cleared, and a data folder of its own.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string dataPath;

    protected GameTest()
    {
        dataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dataPath);
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", dataPath);
        Restart();
    }

    public void Dispose()
    {
        Host.Reset();
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", null);
        try { Directory.Delete(dataPath, true); } catch (IOException) { }
    }

    /// <summary>Quits and starts the game again on the same saved data.</summary>
    protected static void Restart()
    {
        Host.Reset();
        ResetStatics(typeof(GameInitialization).Assembly, typeof(Localization));
        Unibiller.Reset();
        UnityEngine.Advertisements.Advertisement.Reset();
        AppLovin.Reset();
        GameAnalyticsSDK.Wrapper.GA_Wrapper.Reset();
        Trollpants.CloudOnce.Cloud.Reset();
    }

    /// <summary>As a new process has them: every static field of the assembly and of the stand-ins given at its default, then every static initializer run again.</summary>
    static unsafe void ResetStatics(Assembly assembly, params Type[] standIns)
    {
        const BindingFlags statics = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        Type[] types = assembly.GetTypes().Where(t => !t.ContainsGenericParameters).Concat(standIns).ToArray();
        foreach (Type type in types) RuntimeHelpers.RunClassConstructor(type.TypeHandle);
        foreach (Type type in types)
            foreach (FieldInfo field in type.GetFields(statics))
                if (!field.IsLiteral && !field.IsInitOnly)
                    field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
        // Reflection will not run an initializer twice, so it is called through its code pointer.
        foreach (Type type in types)
            if (type.TypeInitializer != null) ((delegate*<void>)type.TypeInitializer.MethodHandle.GetFunctionPointer())();
    }
}
