using System;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

// The game keeps static state, so test classes run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh run of the app would: the static state of the game and of the
/// stand-ins back at its start. A test fails when a script threw.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected Host host;

    protected GameTest()
    {
        Reset(typeof(Constant).Assembly);
        Reset(typeof(Engine).Assembly);
        host = new Host();
    }

    // Runs typed commands as the host takes them; each must be understood and find its object.
    protected void Do(params string[] commands)
    {
        foreach (string command in commands)
            Assert.Equal("", host.Run(command));
    }

    // The object of that name, an active one first.
    protected static GameObject Obj(string name) => Engine.Objects.OrderBy(go => !go.activeInHierarchy).First(go => go.name == name);

    protected static bool Active(string name) => Host.Find(name) != null;

    // From the splash through GameState into the menu, as the app starts.
    protected void Boot()
    {
        host.Start("Splash");
        host.Wait(1);
        Assert.Equal(Constant.HomeScreen, Application.loadedLevelName);
    }

    static void Reset(Assembly assembly)
    {
        foreach (Type type in assembly.GetTypes())
        {
            if (type.IsGenericTypeDefinition || type.Name.StartsWith("<"))
                continue;
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!field.IsLiteral && !field.IsInitOnly)
                    field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
            if (type.TypeInitializer != null)
                RunAgain(type.TypeInitializer);
        }
    }

    // Reflection runs a type's initializer only once, so a call to it is emitted instead.
    static void RunAgain(ConstructorInfo initializer)
    {
        var method = new DynamicMethod("RunAgain", null, Type.EmptyTypes, typeof(GameTest).Module, true);
        ILGenerator il = method.GetILGenerator();
        il.Emit(OpCodes.Call, initializer);
        il.Emit(OpCodes.Ret);
        method.Invoke(null, null);
    }

    // Saves the level as open in both modes (police's open level is policeOpen where given),
    // boots, and plays it from the mode's level screen with the car that many places after the
    // first; the objective is then showing.
    protected void PlayLevel(int level, string mode = "Police", int nextCars = 0, int policeOpen = 0)
    {
        PlayerPrefs.SetInt(Constant.level, policeOpen > 0 ? policeOpen : level);
        PlayerPrefs.SetInt(Constant.levelGangster, level);
        Boot();
        Do("tap Play", "tap " + mode);
        for (int i = 0; i < nextCars; i++)
            Do("tap NextCar");
        Do("tap Select", "tap Level" + level, "wait 0.3");
        Assert.Equal(Constant.GameplayScreen, Application.loadedLevelName);
    }

    public virtual void Dispose()
    {
        Assert.Equal(0, Engine.exceptionCount);
    }
}
