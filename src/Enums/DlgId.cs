/*
 * Names dialog identifiers in the Enums namespace, with DlgNone as the zero value.
 */
namespace Enums
{
    public enum DlgId
    {
        DlgNone,
        DlgExit,
        DlgRank,
        DlgNotice,
        DlgOpenbox,
        DlgReward,
        DlgRelive,
        DlgSkin,
        DlgPeople,
        DlgHongbao,
        DlgShowHongbao,
    }
}
