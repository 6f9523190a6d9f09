/*
 * At Start, moves this transform among its parent's children: -1 makes it the last sibling, and
 * any other value is passed to SetSiblingIndex as given.
 */
using UnityEngine;

namespace SRDPlayer.Utils
{
    /// <summary>
    /// Description:
    /// To be reused everywhere.
    /// </summary>
    public class SetSiblingIndex : MonoBehaviour
    {
        [Header("Index of the child. -1 indicate last")]
        public int siblingIndex;

        void Start()
        {
            if (siblingIndex == -1)
            {
                transform.SetAsLastSibling();
            }
            else
            {
                transform.SetSiblingIndex(siblingIndex);
            }
        }
    }
}
