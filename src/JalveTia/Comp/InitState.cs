/*
 * Tracks initialisation in three steps, starting explicitly from NothingInited equal to zero.
 */
namespace JalveTia.Comp
{
    public enum InitState
    {
        NothingInited = 0,
        FirstInited,
        SecondInited
    }
}
