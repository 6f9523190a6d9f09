// Stand-in for the Unity engine (UnityEngine): a plain replacement that lets the project's code run.
namespace UnityEngine
{
    public struct Vector3
    {
    }
}
