using UnityEngine;

/// <summary>
/// The display stand of the viewer. Models are fitted only while a stand is in the scene.
/// </summary>
public class ViewerSceneDisplayStand : MonoBehaviour
{
    public static Collider StandCollider;

    private void Awake()
    {
        StandCollider = GetComponent<Collider>();
    }
}
