/*
 * Loads every animation of a model file through the native plugin and keeps a managed Animation
 * for each. SetLoadAnimationParams stores the parameters and must run before LoadAnimations, which
 * passes them to the plugin, reads the animation count, then fetches animations by index from 0 to
 * count minus one. Dispose asks the plugin to clean up and empties the list.
 */
using Assimp.Managed;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Assimp
{
    public class Animations : IDisposable
    {

        const string dll = "NativePlugin.dll";

        [DllImport(dll, CallingConvention = CallingConvention.Cdecl)]
        static extern void LoadAnimationsFromNative([MarshalAs(UnmanagedType.BStr)] string modelPath, IntPtr _callback, bool preservedPivots, aiPostProcessSteps pFlags = 0);

        [DllImport(dll, CallingConvention = CallingConvention.Cdecl)]
        static extern uint GetAnimationCountFromNative();

        [DllImport(dll, CallingConvention = CallingConvention.Cdecl)]
        static extern int CleanLoadedAnimationsFromNative();

        /// <summary>
        /// Total number of animations found
        /// </summary>
        public uint mNumAnimations;

        private string modelPath;

        private ProgressDelegate ProgressCallback;

        private bool preservedPivots;

        private aiPostProcessSteps pFlags;

        private List<Animation> animations = new List<Animation>();

        public void SetLoadAnimationParams(string _modelPath, ProgressDelegate _progressCallback, bool _preservedPivots, aiPostProcessSteps _pFlags = 0)
        {
            modelPath = _modelPath;
            ProgressCallback = _progressCallback;
            preservedPivots = _preservedPivots;
            pFlags = _pFlags;
        }

        public void LoadAnimations()
        {
            LoadAnimationsFunc();
        }

        private void LoadAnimationsFunc()
        {
            Console.WriteLine("Started loading animation at managed!");
            // The pointer does not keep the delegate alive, so the delegate object must stay
            // reachable for as long as the plugin may call through it.
            IntPtr callback = Marshal.GetFunctionPointerForDelegate(ProgressCallback);
            LoadAnimationsFromNative(modelPath, callback, preservedPivots, pFlags);

            // The count is read after the load call, so it reflects the file just loaded.
            mNumAnimations = GetAnimationCountFromNative();

            for (uint i = 0; i < mNumAnimations; i++)
            {
                Animation animation = new Animation();
                animation.FetchAnimation(i);

                animations.Add(animation);
            }

            // Reports 3 once all animations are fetched, the same final value Model reports after
            // its managed conversion.
            ProgressCallback(3);
        }

        public Animation GetAnimation(int animationIndex)
        {
            // The index is not checked here; an out-of-range index throws from the List indexer.
            return animations[animationIndex];
        }


        public void Dispose()
        {
            CleanLoadedAnimationsFromNative();
            mNumAnimations = 0;
            animations.Clear();
        }
    }
}
