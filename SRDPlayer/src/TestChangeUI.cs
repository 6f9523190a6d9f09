/*
 * Pressing C swaps which of two grid objects is active, so each press flips between them.
 */
using UnityEngine;

public class TestChangeUI : MonoBehaviour
{
    [SerializeField]
    public GameObject selectGrid1;

    [SerializeField]
    public GameObject selectGrid2;

    void Start()
    {

    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.C))
        {
            // If neither grid is active, the key does nothing. If both are active, the first is
            // hidden and only the second stays on.
            if(selectGrid1.activeSelf)
            {
                selectGrid1.SetActive(false);
                selectGrid2.SetActive(true);
            }

            else if(selectGrid2.activeSelf)
            {
                selectGrid1.SetActive(true);
                selectGrid2.SetActive(false);
            }
        }
    }
}
