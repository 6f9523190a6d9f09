/*
 * Shows a slider value as a whole percentage in the attached Text; 0.427, for example, is shown as
 * 43%.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class ShowSliderValue : MonoBehaviour
{
    /// <summary>
    /// スライダーの更新
    /// </summary>
    public void UpdateLabel(float value)
    {
        // Textコンポーネントの取得
        Text t = GetComponent<Text>();
        // スライダーを参照したいテキスト要素の取得
        if (t != null) t.text = Mathf.RoundToInt(value * 100) + "%";
    }
}
