using TMPro;
using UnityEngine;

/// <summary>
/// All references are set in the inspector; nothing is looked up at runtime.
/// </summary>
public class AutoAdjustTextArea : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI mTextMeshPro;
    [SerializeField] RectTransform mRectTransform;

    // 文字列無し時のサイズ
    [SerializeField] float mBaseWidth;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
