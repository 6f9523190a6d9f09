// Stand-in for ProjectDawn's UI package (ProjectDawn.UI): the namespace OperationsGuideManager.cs imports; no member of it is used.
namespace ProjectDawn.UI
{
}
