/*
 * Static delegate fields, one for each kind of object a model load creates, each tagged with the
 * model's ModelUUID and paired with its Assimp source where there is one.
 */
using System;

/// <summary>
/// Notifications raised while a model loads, one per object the load pipeline creates.
/// </summary>
public static class GlobalModelLoaderEvents
{
    /// <summary>
    /// These are plain Action fields, not events. They stay null until a handler is added, any code
    /// may invoke or overwrite them, and handlers should be added with += so that others are kept.
    /// </summary>
    public static Action<ModelUUID, ModelStateDescriptor, Assimp.Model> OnStateDescriptorCreatedEvent;
    public static Action<ModelUUID, Node, Assimp.Managed.Node> OnNodeCreatedEvent;
    public static Action<ModelUUID, ModelRenderDescriptor, Node, Assimp.Managed.Mesh> OnRenderDescriptorCreatedEvent;
    public static Action<ModelUUID, UnityEngine.Material, Assimp.Managed.Material> OnMaterialCreatedEvent;
    public static Action<ModelUUID, UnityEngine.Texture2D> OnTextureCreatedEvent;
    public static Action<ModelUUID, UnityEngine.AnimationClip, Assimp.Animation> OnAnimationCreatedEvent;
    /// <summary>
    /// These two carry only the ModelUUID, marking that a model's data or animation processing has
    /// finished.
    /// </summary>
    public static Action<ModelUUID> OnAnyAssimpModelDataProcessedEvent;
    public static Action<ModelUUID> OnAnyAssimpAnimationDataProcessedEvent;
}
