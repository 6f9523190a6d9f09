/*
 * Keeps the event system's selection from staying empty. Each frame it remembers the last selected
 * object and reselects it whenever the selection becomes null.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UiElementHighlighter : MonoBehaviour
{
    public EventSystem m_EventSystem;
    public GameObject m_CurrentHighlightedGameObject;
    public GameObject m_LastHighlightedGameObject;


    private void Start()
    {
        
    }

    private void Update()
    {
        m_CurrentHighlightedGameObject = m_EventSystem.currentSelectedGameObject;
        if (m_LastHighlightedGameObject && m_CurrentHighlightedGameObject == null)
        {
             m_EventSystem.SetSelectedGameObject(m_LastHighlightedGameObject);
        }

        if ( m_CurrentHighlightedGameObject)
        {
            m_LastHighlightedGameObject = m_CurrentHighlightedGameObject;
        }
    }
}
