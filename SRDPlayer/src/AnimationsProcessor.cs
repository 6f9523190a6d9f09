/*
 * Converts each Assimp animation of a model into a legacy, looping Unity AnimationClip and stores
 * the results in ModelDataRegistry.modelAnimationMap under the model's UUID. Channels are matched
 * by node name against ModelDataRegistry.modelNodeMap, which must already hold that UUID's nodes,
 * or no clip is produced. Position, rotation and scale keys become separate per-component curves
 * bound to the node's relative path. Each finished clip is announced through
 * GlobalModelLoaderEvents.OnAnimationCreatedEvent before it is returned.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Assimp;
using VectorKey = Assimp.Animation.VectorKey;
using QuatKey = Assimp.Animation.QuatKey;


public static class AnimationsProcessor
{
    public static void Process(ModelUUID uuid, Animations animations)
    {
        // A new list is started for the uuid, so reprocessing replaces earlier clips; the list
        // exists even when every animation is skipped.
        ModelDataRegistry.modelAnimationMap[uuid] = new List<AnimationClip>();
        for (int i = 0; i < animations.mNumAnimations; ++i)
        {
            AnimationClip animation = CreateUnityAnimation(uuid, animations.GetAnimation(i));
            // A null result comes from a uuid missing from the node map or holding no nodes; such
            // animations are left out of the list.
            if (animation == null)
            {
                continue;
            }
            ModelDataRegistry.modelAnimationMap[uuid].Add(animation);
        }
    }

    static AnimationClip CreateUnityAnimation(ModelUUID uuid, Assimp.Animation aiAnimation)
    {
        if (!ModelDataRegistry.modelNodeMap.ContainsKey(uuid))
        {
            Debug.LogError("ModelDataRegistry.modelNodeMap does not contain UUID: " + uuid);
            return null;
        }

        // The frame rate is taken from the Assimp ticks per second; key times below are passed to
        // Keyframe as mTime unchanged.
        var animationClip = new AnimationClip
        {
            legacy = true,
            name = aiAnimation.mName,
            wrapMode = WrapMode.Loop,
            frameRate = aiAnimation.mTicksPerSecond,
        };

        List<Node> nodes = ModelDataRegistry.modelNodeMap[uuid];
        if (nodes.Count == 0)
        {
            Debug.LogError("Unable to find nodes for model with UUID: " + uuid);
            return null;
        }

        Vector3 rootBasePosition = Vector3.positiveInfinity;
        // Add curves
        foreach (var channel in aiAnimation.mChannels)
        {
            // A channel whose node name matches no registered node is logged and gets no curves.
            if (nodes.Find(x => x.nodeName == channel.mNodeName) == null)
            {
                Debug.LogError("Unable to find node with name: " + channel.mNodeName);
                continue;
            }

            string path = ModelDataRegistry.modelNodeMap[uuid].Find(x => x.nodeName == channel.mNodeName).relativePath;

            // Without a relative path, the bare node name is used, which binds the curves to a
            // direct child of that name under the animated object.
            if (path == null)
            {
                path = channel.mNodeName;
            }

            {

                var curveX = new AnimationCurve();
                var curveY = new AnimationCurve();
                var curveZ = new AnimationCurve();

                var curveA = new AnimationCurve();

                foreach (VectorKey key in channel.mPositionKeys)
                {
                    if (channel.mNodeName.Contains("Hip"))
                    {
                        if (rootBasePosition == Vector3.positiveInfinity)
                        {
                            rootBasePosition = key.mValue.ToUnityVector();
                        }
                        else
                        {
                            Vector3 relativeHipPos = key.mValue.ToUnityVector();
                            if (relativeHipPos != rootBasePosition)
                            {
                                var distance = Vector3.Distance(rootBasePosition, relativeHipPos);
                            }
                        }
                    }
                    // Each vector component gets its own curve, because legacy SetCurve animates
                    // one float property at a time.
                    curveZ.AddKey(new Keyframe(key.mTime, key.mValue.z));
                    curveX.AddKey(new Keyframe(key.mTime, key.mValue.x));
                    curveY.AddKey(new Keyframe(key.mTime, key.mValue.y));
                }

                // m_LocalPosition, m_LocalRotation and m_LocalScale are the Transform property
                // names that SetCurve binds to.
                animationClip.SetCurve(path, typeof(Transform), "m_LocalPosition.x", curveX);
                animationClip.SetCurve(path, typeof(Transform), "m_LocalPosition.y", curveY);
                animationClip.SetCurve(path, typeof(Transform), "m_LocalPosition.z", curveZ);



                // Fresh curves keep the rotation keys from being added to the position curves that
                // were just set.
                curveX = new AnimationCurve();
                curveY = new AnimationCurve();
                curveZ = new AnimationCurve();
                curveA = new AnimationCurve();

                foreach (QuatKey key in channel.mRotationKeys)
                {
                    // The rotation is taken from the key's matrix, converted to a Unity Matrix4x4
                    // and decomposed with GetRotation.
                    var rotation = key.mRotationMatrix.ToUnityMatrix().GetRotation();

                    curveX.AddKey(new Keyframe(key.mTime, rotation.x));
                    curveY.AddKey(new Keyframe(key.mTime, rotation.y));
                    curveZ.AddKey(new Keyframe(key.mTime, rotation.z));
                    curveA.AddKey(new Keyframe(key.mTime, rotation.w));
                }
                animationClip.SetCurve(path, typeof(Transform), "m_LocalRotation.x", curveX);
                animationClip.SetCurve(path, typeof(Transform), "m_LocalRotation.y", curveY);
                animationClip.SetCurve(path, typeof(Transform), "m_LocalRotation.z", curveZ);
                animationClip.SetCurve(path, typeof(Transform), "m_LocalRotation.w", curveA);
                // Realigns the quaternion keys set so far so that interpolation between
                // neighbouring keys takes the shortest path.
                animationClip.EnsureQuaternionContinuity();


                // The w curve is not renewed here, because scale has only three components.
                curveX = new AnimationCurve();
                curveY = new AnimationCurve();
                curveZ = new AnimationCurve();

                foreach (VectorKey key in channel.mScalingKeys)
                {
                    curveX.AddKey(new Keyframe(key.mTime, key.mValue.x));
                    curveY.AddKey(new Keyframe(key.mTime, key.mValue.y));
                    curveZ.AddKey(new Keyframe(key.mTime, key.mValue.z));
                }
                animationClip.SetCurve(path, typeof(Transform), "m_LocalScale.x", curveX);
                animationClip.SetCurve(path, typeof(Transform), "m_LocalScale.y", curveY);
                animationClip.SetCurve(path, typeof(Transform), "m_LocalScale.z", curveZ);
            }
        }

        // The event fires once per clip after all channels are added; with no subscriber, the
        // null-conditional call does nothing.
        GlobalModelLoaderEvents.OnAnimationCreatedEvent?.Invoke(uuid, animationClip, aiAnimation);

        return animationClip;
    }
}
