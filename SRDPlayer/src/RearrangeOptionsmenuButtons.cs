/*
 * Stacks option-menu buttons vertically, in edit mode too. Ticking m_Rearrange positions the SR1
 * list or the main list, as chosen by m_RearrangeSR1, then clears the flag so the layout runs
 * once.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class RearrangeOptionsMenuButtons : MonoBehaviour
{
    public float initY = -0.402f;
    public float m_Gap = -0.011f;
    public List<Transform> m_Buttons;
    public List<Transform> m_Buttons_SR1;
    public bool m_Rearrange;
    public bool m_RearrangeSR1;

    void Rearrange()
    {
        if (m_RearrangeSR1)
        {
            for (int i = 0; i < m_Buttons_SR1.Count; i++)
            {
                // Local y is initY + m_Gap * index; with the defaults, the third button (index 2)
                // lands at -0.402 - 0.022 = -0.424.
                m_Buttons_SR1[i].localPosition = new Vector3(0, initY + m_Gap * (i), 0);
            }
        }
        else
        {
            for (int i = 0; i < m_Buttons.Count; i++)
            {
                m_Buttons[i].localPosition = new Vector3(0, initY + m_Gap * (i), 0);
            }
        }

    }
    void Update()
    {
        if (m_Rearrange)
        {
            Rearrange();
            m_Rearrange = false;
        }
    }
}
