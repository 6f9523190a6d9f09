/*
 * Keeps two static registries of animation clip entries, one keyed by model UUID and one by prefab
 * handler, with each entry spanning the normalized range 0 to 1. AddAnimationClips builds the list
 * for a key. OverrideAnimationClips then overwrites that list's entries by index, so it needs a
 * prior Add for the same key.
 */
using System.Collections.Generic;
using UnityEngine;

public static class AnimationDataStorage
{
    public static Dictionary<ModelUUID, List<AnimationDataTuple>> AnimationDataRegistry = new Dictionary<ModelUUID, List<AnimationDataTuple>>();
    public static Dictionary<PrefabDataHandler, List<AnimationDataTuple>> PrefabAnimationDataRegistry = new Dictionary<PrefabDataHandler, List<AnimationDataTuple>>();

   
    public static void AddAnimationClips(ModelUUID uuid, List<AnimationClip> clips)
    {
        // A fresh list is assigned, so calling this again with the same uuid replaces the earlier
        // entries rather than appending to them.
        AnimationDataRegistry[uuid] = new List<AnimationDataTuple>();
        
        clips.ForEach(clip =>
        {
            AnimationDataRegistry[uuid]
                .Add(new AnimationDataTuple
                {
                    Clip = clip,
                    ClipName = clip.name,
                    StartingPoint = 0.0f,
                    EndPoint = 1.0f
                });
        });
    }

    public static void AddAnimationClips(PrefabDataHandler handle, List<string> clips)
    {
        PrefabAnimationDataRegistry[handle] = new List<AnimationDataTuple>();

        clips.ForEach(clip =>
        {
            // The clip is looked up by name on the handler's Animation component and marked legacy
            // before it is stored.
            handle.AnimationComponent.GetClip(clip).legacy = true;
            PrefabAnimationDataRegistry[handle]
                .Add(new AnimationDataTuple
                {
                    Clip = handle.AnimationComponent.GetClip(clip),
                    ClipName = clip,
                    StartingPoint = 0.0f,
                    EndPoint = 1.0f
                });
        });
    }
    
    public static void OverrideAnimationClips(ModelUUID uuid, List<AnimationDataTuple> clips)
    {
        // The loop runs to the stored count, not clips.Count, so clips must hold at least that
        // many entries and any extra ones are ignored; a key with no prior Add makes the indexer
        // throw KeyNotFoundException.
        for (int i = 0; i < AnimationDataRegistry[uuid].Count; i++)
        {
            AnimationDataRegistry[uuid][i] = clips[i];
        }
    }
    
    public static void OverrideAnimationClips(PrefabDataHandler handle, List<AnimationDataTuple> clips)
    {
        for (int i = 0; i < PrefabAnimationDataRegistry[handle].Count; i++)
        {
            PrefabAnimationDataRegistry[handle][i] = clips[i];
        }
    }
}
