// Stand-in for the Spatial Reality Display SDK: its namespaces that 002 imports without using a member (SRDWallMountModeCheck.cs).
namespace SRD.Core.Configuration
{
}

namespace SRD.Core.XR
{
}

namespace SRD.Core.Factories
{
}

namespace SRD.Unity
{
}
