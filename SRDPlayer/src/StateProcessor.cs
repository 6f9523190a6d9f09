/*
 * Registers a new model id and builds its state descriptor, either from a loaded file and its
 * Assimp model or, for a diorama, from a name alone. Create adds the id to the model list before
 * the descriptor exists, then fires the state event; the diorama path fires no event.
 */
using UnityEngine;
using System;
using System.IO;

public static class StateProcessor
{
    public static ModelUUID Create(Assimp.Model model, ModelLoadDataPacket packet)
    {
        ModelUUID uuid = new ModelUUID();
        ModelDataRegistry.modelList.Add(uuid);

        CreateStateDescriptor(uuid, model, packet);
        return uuid;
    }

    private static void CreateStateDescriptor(ModelUUID uuid, Assimp.Model model, ModelLoadDataPacket packet)
    {
        // packet.Path must name an existing file, since FileInfo.Length throws otherwise.
        // lastModifiedTime records the load time, not the file's own timestamp.
        ModelDataRegistry.modelStateMap[uuid] = new ModelStateDescriptor
        {
            //Generated
            filepath = packet.Path,
            modelname = Path.GetFileNameWithoutExtension(packet.Path),
            extension = Path.GetExtension(packet.Path),
            polyCount = model.numVertices,
            category = packet.Category,
            isUnlit = packet.isUnlit,
            lastModifiedTime = DateTime.Now,
            fileSize = new FileInfo(packet.Path).Length,
            hasAnimation = model.hasAnimations,
            bounds = new Bounds()
        };
        GlobalModelLoaderEvents.OnStateDescriptorCreatedEvent?.Invoke(uuid, ModelDataRegistry.modelStateMap[uuid], model);
    }

    public static ModelUUID CreateDioramaStateDescriptor(string Dio_name, Category category)
    {
        ModelUUID uuid = new ModelUUID();
        ModelDataRegistry.modelList.Add(uuid);

        // Dioramas have no file, so they get a fixed extension, zero size, and unit bounds at the
        // origin so their bounds are never empty.
        ModelDataRegistry.modelStateMap[uuid] = new ModelStateDescriptor
        {
            //Generated
            filepath = Dio_name,
            modelname = Dio_name,
            extension = ".Diorama",
            polyCount = 0,
            category = category,
            lastModifiedTime = DateTime.Now,
            fileSize = 0L,
            hasAnimation = false,
            bounds = new Bounds(new Vector3(0, 0, 0), new Vector3(1, 1, 1))
        };
        return uuid;
    }
}
