using UnityEngine;

/// <summary>
/// The panel of a right-click mini menu (MiniMenuController.m_miniMenu).
/// </summary>
public class MiniMenu : MonoBehaviour
{
}
