// Stand-in for Unity UI Extensions (UnityEngine.UI.Extensions): the project only names the namespace in a using directive (GameController.cs); no type of it is used.
namespace UnityEngine.UI.Extensions
{
    internal static class NamespaceAnchor
    {
    }
}
