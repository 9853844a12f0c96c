/*
 * Names the four kinds of big win that can be fired.
 */
namespace Engine
{
    public enum BigWinType
    {
        BigWin,
        MegaWin,
        EpicWin,
        FiveOfAKind
    }
}
