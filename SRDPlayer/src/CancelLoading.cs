/*
 * Raises the static ModelSceneHandler flag that asks loading to cancel.
 */
using UnityEngine;

public class CancelLoading : MonoBehaviour
{
    public void Cancel()
    {
        ModelSceneHandler.CancelLoadingProcedure = true;
    }
}
