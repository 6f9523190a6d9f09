/*
 * Declares an empty MonoBehaviour named gizmoScript that adds no behaviour.
 */
using UnityEngine;

namespace nUtil {
	public class gizmoScript : MonoBehaviour {
	}
}
