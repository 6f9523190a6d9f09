/*
 * Briefly shows the TMP_Dropdown template at zero alpha for 0.1 seconds each time the object is
 * enabled, then hides it again and removes the temporary CanvasGroup. Without a TMP_Dropdown
 * component on the object, nothing happens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

namespace SRDPlayer.Theme
{
    public class LightDropdownNavigationFix : MonoBehaviour
    {
        void OnEnable()
        {
            StartCoroutine(IDropdownNavigationFix());
        }

        IEnumerator IDropdownNavigationFix()
        {
            TMP_Dropdown _dropdown = GetComponent<TMP_Dropdown>();
            if (_dropdown == null) { yield break; }

            // The CanvasGroup keeps the template invisible while it is active.
            CanvasGroup _cg = _dropdown.template.gameObject.AddComponent<CanvasGroup>();
            _cg.alpha = 0f;

            _dropdown.template.gameObject.SetActive(true);
            yield return new WaitForSeconds(.1f);
            _dropdown.template.gameObject.SetActive(false);

            _cg.alpha = 1f;
            DestroyImmediate(_cg);
        }
    }
}
