// The game's scripts name these namespaces in `using` lines and use nothing from them: the
// DOTween library, Unity's ads and purchasing packages and the ad SDK's model. Each holds one
// empty type, so that the namespace exists for the game's assembly.
namespace DG.Tweening { public static class DOTween { } }

namespace UnityEngine.Advertisements { public static class Advertisement { } }

namespace UnityEngine.Purchasing { public static class UnityPurchasing { } }

namespace ConsoliDLL.Model { public static class ModelNamespace { } }
