using System;
using System.IO;
using UnityEngine;
using UnityEngine.InputSystem;

namespace Start
{
    // The host's part: load the main scene, take the typed lines as the devices, run the player loop.
    public static class Program
    {
        public static int Main(string[] args)
        {
            MainScene.Load();
            ConsoleDevices.Attach(new AfterFirstFrame(Console.In));
            // The player's process ends at quit, as Unity's does, without waiting for the threads
            // that a model load has left running.
            Environment.Exit(Host.Run());
            return 0;
        }

        // The first frame is drawn before anything typed is read, as a window opens before it
        // takes keys: an empty line, then the input.
        sealed class AfterFirstFrame : TextReader
        {
            readonly TextReader input;
            bool first = true;

            public AfterFirstFrame(TextReader input)
            {
                this.input = input;
            }

            public override string ReadLine()
            {
                if (first)
                {
                    first = false;
                    return "";
                }
                return input.ReadLine();
            }
        }
    }
}
