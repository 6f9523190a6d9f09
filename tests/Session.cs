using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using UnityEngine.InputSystem;

// Test helper: runs the program as the start does (the main scene, typed lines as the devices)
// in a persistent folder of its own, and restarts it in the same folder.
public sealed class Session
{
    public readonly string PersistentPath;
    readonly Queue<string> pending = new Queue<string>();

    // `saved` writes saved data into the new persistent folder before the first start.
    public Session(Action<string> saved = null)
    {
        PersistentPath = Path.Combine(Path.GetTempPath(), "srd-test-" + Guid.NewGuid().ToString("N"));
        if (saved != null)
        {
            Directory.CreateDirectory(PersistentPath);
            saved(PersistentPath);
        }
        Start();
    }

    // Builds the main scene and runs the first frames, as `dotnet run --project start` does.
    public void Start()
    {
        Environment.SetEnvironmentVariable("SRD_PERSISTENT_DATA_PATH", PersistentPath);
        Host.Reset();
        ResetStatics();
        global::Start.MainScene.Load();
        ConsoleDevices.Attach(new Lines(pending), TextWriter.Null);
        Host.Step(1);
    }

    // Types the lines, one a frame (as the start reads them; `wait N` is N frames), then runs the
    // frames after them.
    public void Type(params string[] lines)
    {
        foreach (string line in lines)
        {
            int frames = line.StartsWith("wait ") ? int.Parse(line.Substring(5)) : 1;
            for (int i = 1; i < frames; i++)
            {
                pending.Enqueue("");
            }
            pending.Enqueue(frames > 1 ? "" : line);
        }
        while (pending.Count > 0)
        {
            Host.Step(1);
        }
        Host.Step(2);
    }

    // A model loads on threads of its own, in wall time, while these frames run as fast as they
    // can: runs frames, ten at a time and up to a bound, until the load's result is there.
    public void WaitFor(Func<bool> done)
    {
        for (int i = 0; i < 300 && !done(); i++)
        {
            Type("wait 10");
        }
    }

    // Quits as a closed window does, then starts again over the same saved data.
    public void Restart()
    {
        pending.Clear();
        Application.Quit();
        Host.Run(1);
        ConsoleDevices.Detach();
        Start();
    }

    // A new process starts with the app's static fields as their initializers leave them.
    static void ResetStatics()
    {
        const BindingFlags flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        foreach (System.Type type in typeof(Menu).Assembly.GetTypes())
        {
            if (type.ContainsGenericParameters)
            {
                continue;
            }
            foreach (FieldInfo field in type.GetFields(flags))
            {
                if (!field.IsLiteral && !field.IsInitOnly)
                {
                    field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
                }
            }
            if (type.TypeInitializer != null)
            {
                // The runtime runs a type initializer once; a call of our own runs it again.
                var rerun = new DynamicMethod("Rerun" + type.Name, null, System.Type.EmptyTypes, type.Module, true);
                ILGenerator il = rerun.GetILGenerator();
                il.Emit(OpCodes.Call, type.TypeInitializer);
                il.Emit(OpCodes.Ret);
                rerun.Invoke(null, null);
            }
        }
    }

    sealed class Lines : TextReader
    {
        readonly Queue<string> queue;

        public Lines(Queue<string> queue)
        {
            this.queue = queue;
        }

        public override string ReadLine()
        {
            return queue.Count > 0 ? queue.Dequeue() : "";
        }
    }
}
