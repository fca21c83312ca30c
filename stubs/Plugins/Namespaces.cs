// Stand-in for namespaces that src imports without using a type from them: Mad Pixel Machine's
// MadLevelManager, Mad, Mad.Audio and Mad2D, BezierSolution, and Anım8or.BSpline (with a dotless ı).
// MyInterface, MathExtension, MyExtension, YUME and YUME.Unique are the game author's own namespaces;
// no content of them is needed. An empty namespace is unknown to the compiler, so each holds a placeholder.
namespace MadLevelManager { internal static class NamespacePlaceholder { } }
namespace Mad { internal static class NamespacePlaceholder { } }
namespace Mad.Audio { internal static class NamespacePlaceholder { } }
namespace Mad2D { internal static class NamespacePlaceholder { } }
namespace BezierSolution { internal static class NamespacePlaceholder { } }
namespace Anım8or.BSpline { internal static class NamespacePlaceholder { } }
namespace MyInterface { internal static class NamespacePlaceholder { } }
namespace MathExtension { internal static class NamespacePlaceholder { } }
namespace MyExtension { internal static class NamespacePlaceholder { } }
namespace YUME { internal static class NamespacePlaceholder { } }
namespace YUME.Unique { internal static class NamespacePlaceholder { } }
