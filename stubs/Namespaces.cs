// Namespaces that src/ names in a using directive and takes nothing from: UnityEngine.Audio, .Animations, .U2D,
// .Networking and TMPro. Each holds one marker type so that the directive compiles.
namespace UnityEngine.Audio { internal static class Marker { } }
namespace UnityEngine.Animations { internal static class Marker { } }
namespace UnityEngine.U2D { internal static class Marker { } }
namespace UnityEngine.Networking { internal static class Marker { } }
namespace TMPro { internal static class Marker { } }
