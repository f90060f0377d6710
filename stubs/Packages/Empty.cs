// Stand-ins for packages that the scripts only import: DOTween (DG.Tweening) and Firebase. No
// class of ours calls into them, so the namespaces hold nothing the game can see.
namespace DG.Tweening { internal static class Namespace { } }
namespace Firebase { internal static class Namespace { } }
