using System;
using UnityEngine;
using UnityEngine.InputSystem;

namespace Start
{
    // The host's part: load the main scene, take the typed input as the devices, run the player loop.
    public static class Program
    {
        public static int Main(string[] args)
        {
            MainScene.Load();
            ConsoleDevices.Attach(Console.In);
            return Host.Run();
        }
    }
}
