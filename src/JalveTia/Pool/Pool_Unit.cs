namespace JalveTia.Pool
{
    /// <summary>
    /// Implementers report a Pool_UnitState, accept their owning list as object, and restore
    /// themselves.
    /// </summary>
    public interface Pool_Unit
    {
        Pool_UnitState state();
        void setParentList(object parentList);
        void restore();
    }
}
