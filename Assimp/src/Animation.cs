/*
 * Converts one animation held by the native plugin into managed form. FetchAnimation asks the
 * plugin for a pointer to an animation by index, reads its header, then walks the channel array
 * and copies each channel's position, rotation and scaling key arrays through Helper. The plugin
 * must already hold loaded animations, which Animations.LoadAnimations arranges, before
 * FetchAnimation is called. Dispose only resets the managed fields and leaves native memory alone.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnmanagedAnimation = Assimp.Unmanaged.Animation;
using UnmanagedChannel = Assimp.Unmanaged.Channel;
using Assimp.Managed;

namespace Assimp
{
    public class Animation : IDisposable
    {

        const string dll = "NativePlugin.dll";

        [DllImport(dll, CallingConvention = CallingConvention.Cdecl)]
        static extern IntPtr GetAnimationFromNative(uint animationIndex);

        public string mName = "";

        public float mDuration;

        public float mTicksPerSecond;

        public List<Channel> mChannels = new List<Channel>();

        public struct Channel
        {
            public string mNodeName;
            public VectorKey[] mPositionKeys;
            public QuatKey[] mRotationKeys;
            public VectorKey[] mScalingKeys;
        }

        public struct VectorKey
        {
            public float mTime;
            public Vector3 mValue;
        }

        /// <summary>
        /// Each rotation key is read as a time followed by a 4x4 Matrix, so the native key layout
        /// must match this order and size for Helper's stride arithmetic to line up.
        /// </summary>
        public struct QuatKey
        {
            public float mTime;
            public Matrix mRotationMatrix;
        }

        public void FetchAnimation(uint animationIndex)
        {
            // The header is read by value; the channel count and channel pointer used below come
            // from this copy.
            UnmanagedAnimation unmanagedAnimation = Marshal.PtrToStructure<UnmanagedAnimation>(GetAnimationFromNative(animationIndex));


            UnmanagedChannel[] unmanagedChannels = new UnmanagedChannel[unmanagedAnimation.mNumChannels];
            Helper.MarshalUnmananagedArrayToStruct(unmanagedAnimation.mChannels, unmanagedAnimation.mNumChannels, out unmanagedChannels);

            List<Channel> channels = new List<Channel>();

            // One managed Channel is built per native channel, in native order, so channel
            // positions match the plugin's.
            foreach (UnmanagedChannel unmanagedChannel in unmanagedChannels)
            {
                Channel channel = new Channel();
                channel.mNodeName = unmanagedChannel.mNodeName;


                VectorKey[] positionKeys = new VectorKey[unmanagedChannel.mNumPositionKeys];
                Helper.MarshalUnmananagedArrayToStruct(unmanagedChannel.mPositionKeys, unmanagedChannel.mNumPositionKeys, out positionKeys);
                channel.mPositionKeys = positionKeys;

                QuatKey[] rotationKeys = new QuatKey[unmanagedChannel.mNumRotationKeys];
                Helper.MarshalUnmananagedArrayToStruct(unmanagedChannel.mRotationKeys, unmanagedChannel.mNumRotationKeys, out rotationKeys);
                channel.mRotationKeys = rotationKeys;

                VectorKey[] scalingKeys = new VectorKey[unmanagedChannel.mNumScalingKeys];
                Helper.MarshalUnmananagedArrayToStruct(unmanagedChannel.mScalingKeys, unmanagedChannel.mNumScalingKeys, out scalingKeys);
                channel.mScalingKeys = scalingKeys;

                channels.Add(channel);
            }

            // The instance fields are replaced only after every channel has been copied, so an
            // exception while marshalling leaves the previous animation data in place.
            mName = unmanagedAnimation.mName;
            mDuration = unmanagedAnimation.mDuration;
            mTicksPerSecond = unmanagedAnimation.mTicksPerSecond;
            mChannels = channels;
        }

        /// <summary>
        /// Resets managed state only; the native cleanup entry point is called from
        /// Animations.Dispose.
        /// </summary>
        public void Dispose()
        {
            mName = "";
            mDuration = 0.0f;
            mTicksPerSecond = 0.0f;
            mChannels.Clear();
        }
    }
}
