/*
 * Finds the combined bounds of a model by gathering every object in its hierarchy whose MeshFilter
 * or SkinnedMeshRenderer holds a mesh, baking them into one temporary mesh with MB3_MeshBaker and
 * measuring that mesh's vertices. SetBoundingBox then places an instance of the boundingBox prefab
 * at that center, scales it to that size and parents it to the model. The temporary baker object
 * and the baked result object are destroyed before the boundary is returned.
 */
using System.Collections.Generic;
using UnityEngine;
using DigitalOpus.MB.Core;

/*
    The model container/parent object should have proper size in world coordinates/unit
*/
public class ReScaleBound : Singleton<ReScaleBound>
{
    [SerializeField] public GameObject boundingBox;


    //Create a boundbox for selection use
    public GameObject SetBoundingBox(GameObject model){
        
        // The cube is positioned and scaled in world terms before SetParent, which by default
        // keeps its world placement under the model.
        ModelBoundary modelBoundary = GetMeshBakerBounds(model);
        GameObject cube = Instantiate(boundingBox, modelBoundary.center, Quaternion.identity);
        cube.transform.localScale = modelBoundary.size;
        cube.transform.SetParent(model.transform);
        return cube;
    }

    
    public ModelBoundary GetMeshBakerBounds(GameObject obj)
    {
        List<GameObject> meshObjects = GetObjectRecursive(obj);
        GameObject createCombinerObject = new GameObject("CreateMeshBaker");
        createCombinerObject.AddComponent<MB3_MeshBaker>();           
        MB3_MeshBaker mesher = createCombinerObject.GetComponent<MB3_MeshBaker>();
         
        // Adds every collected mesh object to the baker; Apply then builds the combined mesh under
        // resultSceneObject.
        mesher.AddDeleteGameObjects(meshObjects.ToArray(), null, false);
        mesher.Apply();

        Mesh bakerResultMesh = null;
        // The baked mesh is taken from a MeshFilter if the result has one, otherwise from a
        // SkinnedMeshRenderer.
        if(mesher.meshCombiner.resultSceneObject.GetComponentInChildren<MeshFilter>())
        {
            bakerResultMesh = mesher.meshCombiner.resultSceneObject.GetComponentInChildren<MeshFilter>().sharedMesh;
        }
        else if (mesher.meshCombiner.resultSceneObject.GetComponentInChildren<SkinnedMeshRenderer>())
        {
            bakerResultMesh = mesher.meshCombiner.resultSceneObject.GetComponentInChildren<SkinnedMeshRenderer>().sharedMesh;
        }


        // The baked mesh reference is already held; Unity's Destroy takes effect later in the
        // frame, and the vertices are read below.
        Destroy(createCombinerObject);
        Destroy(mesher.meshCombiner.resultSceneObject);
        mesher.meshCombiner.resultSceneObject = null;
        
        return ModelBoundary.Calculate(bakerResultMesh.vertices);
    }

    /// <summary>
    /// Depth-first collection: the object itself is added first if its MeshFilter, or, failing
    /// that, its SkinnedMeshRenderer, has a shared mesh, then each child subtree in transform
    /// order.
    /// </summary>
    public List< GameObject> GetObjectRecursive(GameObject obj){
        List< GameObject> objects = new List<GameObject>();
        if (obj.GetComponent<MeshFilter>())
        {
            MeshFilter mesh = obj.GetComponent<MeshFilter>();
            if (mesh != null)
            {
                if(mesh.sharedMesh){
                    objects.Add(obj);
                }
            }
        }
        else if (obj.GetComponent<SkinnedMeshRenderer>())
        {
            SkinnedMeshRenderer mesh = obj.GetComponent<SkinnedMeshRenderer>();
            if (mesh != null)
            {
                if(mesh.sharedMesh){
                    objects.Add(obj);
                }
            }
        }
        // Leaf objects end the recursion.
        if(obj.transform.childCount == 0)
        {
            return objects;
        }
        
        foreach (Transform child in obj.transform)
        {
            List<GameObject> childs = GetObjectRecursive(child.gameObject);
            objects.AddRange(childs);
        }
        return objects;
    }
}
