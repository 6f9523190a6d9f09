/*
 * Console test entry point that loads one hard-coded model file with triangulation, then loads its
 * animations only when the model load reports success. Progress reports go to a handler that
 * ignores them, and the program waits for Enter before exiting.
 */
using System;
using System.Threading;
using Assimp;
using System.Diagnostics;
using Assimp.Managed;

namespace Assimp
{
    public class AssimpSceneLoaded
    {
        static string path;

        static bool preservePivot;

        static aiPostProcessSteps pFlags;

        static bool hasAnimations = false;

        static Stopwatch watch;

        static Model model = null;
        static Animations animations = null;

        /// <summary>
        /// Kept in a static field so the delegate stays reachable for the whole run while native
        /// code may call through the pointer created from it.
        /// </summary>
        static ProgressDelegate ProgressCallback = new ProgressDelegate(ReceiveProgress);

        static Thread mModelThread = null;
        static Thread mAnimationThread = null;

        static int success = 0;


        private static void ReceiveProgress(float _progress)
        {
        }

        static void Main()
        {
            TestModelLoader();
        }

        static void TestModelLoader()
        {
            string[] devices = { "C:\\Users\\user-example\\Downloads\\External Texture Study\\kaguya-samalove-is-war-student-council\\source\\kaguyasama_student.fbx" };

            // The last entry of the array is used, so adding paths changes which file is loaded.
            path = devices[devices.Length - 1];
            preservePivot = false;
            pFlags = aiPostProcessSteps.aiProcess_Triangulate;

            model = new Model();
            model.SetModelLoaderParams(path, ProgressCallback, preservePivot, pFlags);
            Console.WriteLine("Loading {0}", path);
            int loadstate = model.LoadModel();
            // LoadModel returns the plugin's raw result; here only 0 counts as failure, while
            // Model converts data only when the result is 1.
            if (loadstate == 0)
            {
                Console.WriteLine("Invalid model!");
            }
            else
            {
                animations = new Animations();
                animations.SetLoadAnimationParams(path, ProgressCallback, preservePivot, pFlags);
                animations.LoadAnimations();
            }

            Console.WriteLine("\nPress enter to close...");
            Console.ReadLine();
        }
    }
}
