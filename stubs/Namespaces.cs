// Stands in for the namespaces the scripts import but call nothing from: DOTween (DG.Tweening),
// FancyScrollView and UnityEngine.Assertions. A namespace exists for a using line only with a type in it.
namespace DG.Tweening { internal static class Marker { } }
namespace FancyScrollView { internal static class Marker { } }
namespace UnityEngine.Assertions { internal static class Marker { } }
