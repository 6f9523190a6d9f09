#if UNITY_EDITOR

using UnityEditor;

#endif

#if UNITY_EDITOR

using UnityEngine;
    using TMPro;

[ExecuteInEditMode]
public class TempToAddScript : MonoBehaviour
{


    public TMP_Text[] m_TextsPro;


    void Start()
    {
            m_TextsPro = FindObjectsOfType<TMP_Text>(true);
            foreach(TMP_Text m_Text in m_TextsPro)
            {
                if(m_Text.GetComponent<TextLocalizerUI>() == null)
                {
                    m_Text.gameObject.AddComponent<TextLocalizerUI>();

                }
            }
        
    }

    void Update()
    {
       
    }
}
#endif
