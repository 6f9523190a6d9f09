/*
 * dim calls fadeToInRatio with 0.7 on every assigned fader, and restore calls show on each of
 * them.
 */
using UnityEngine;
using nUtil;

public class lightDefocusScript : MonoBehaviour
{
    public fadeClass2[] _lights;
    public void dim()
    {
        for (int i = 0; i < _lights.Length; i++)
        {
            _lights[i].fadeToInRatio(0.7f, 0, true);
        }
    }
    public void restore()
    {
        for (int i = 0; i < _lights.Length; i++)
        {
            _lights[i].show(0, true, 2 * 8);
        }
    }
}
