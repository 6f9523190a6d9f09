using UnityEngine;

public class AccessLevelManager : Singleton<AccessLevelManager>
{
    public AccessLevels m_CurrentAccessLevel;

    internal bool m_CanTRS;
    internal bool m_CanChange;

    // Start is called before the first frame update
    void Start()
    {
        // Every session starts at Access0, whatever the inspector holds.
        m_CurrentAccessLevel = AccessLevels.Access0;
    }
}
