/*
 * Two pool states, Idle and Work; these are the values Pool_Unit.state reports.
 */
namespace JalveTia.Pool
{
    public enum Pool_Type
    {
        Idle,
        Work
    }
}
