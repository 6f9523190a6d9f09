/*
 * Adds a "Swap language columns" command to this component's Inspector context menu, with two
 * serialized language codes that both default to "en".
 */
using UnityEngine;

namespace SRDPlayer.Utils
{
    /// <summary>
    /// Description:
    /// To be reused everywhere.
    /// </summary>
    public class SwapLanguageColumns : MonoBehaviour
    {
        [SerializeField]
        private string langauge1 = "en";
        [SerializeField]
        private string langauge2 = "en";

        [ContextMenu("Swap language columns")]
        private void SwapColumns()
        {

        }
    }
}
