/*
 * Names screen layer identifiers in the Enums namespace, with LayerNone as the zero value ahead of
 * splash and main.
 */
namespace Enums
{
    public enum LayerId
    {
        LayerNone,
        LayerSplash,
        LayerMain,
        LayerRun,
        LayerResult,
        LayerMerge,
        LayerMatchResult,
        LayerMatch,
        LayerPoint,
        LayerGoalRun,
        LayerGoalResult,
        LayerCheck,
    }
}
