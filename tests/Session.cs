using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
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

    // A new process starts with the code's static state fresh (ContentManager's lists and events):
    // the static fields of the project's classes as their initializers left them, recorded when the
    // tests load, are put back at every start.
    static readonly List<(FieldInfo field, object value, object[] items)> s_Fresh = new List<(FieldInfo, object, object[])>();

    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void RecordStatics()
    {
        const BindingFlags flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        foreach (Type type in typeof(Menu).Assembly.GetTypes())
        {
            if (type.ContainsGenericParameters)
            {
                continue;
            }
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
            foreach (FieldInfo field in type.GetFields(flags))
            {
                if (!field.IsLiteral)
                {
                    object value = field.GetValue(null);
                    object[] items = value is System.Collections.IList list && !(value is Array) ? list.Cast<object>().ToArray()
                        : value is System.Collections.IDictionary map ? Entries(map) : null;
                    s_Fresh.Add((field, value, items));
                }
            }
        }
    }

    static object[] Entries(System.Collections.IDictionary map)
    {
        var entries = new List<object>();
        foreach (System.Collections.DictionaryEntry entry in map)
        {
            entries.Add(entry);
        }
        return entries.ToArray();
    }

    static void ResetStatics()
    {
        foreach ((FieldInfo field, object value, object[] items) in s_Fresh)
        {
            if (!field.IsInitOnly)
            {
                field.SetValue(null, value);
            }
            if (value is System.Collections.IList list && items != null)
            {
                list.Clear();
                Array.ForEach(items, item => list.Add(item));
            }
            else if (value is System.Collections.IDictionary map && items != null)
            {
                map.Clear();
                Array.ForEach(items, item => map.Add(((System.Collections.DictionaryEntry)item).Key, ((System.Collections.DictionaryEntry)item).Value));
            }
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
