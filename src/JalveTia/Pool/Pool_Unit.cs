namespace JalveTia.Pool
{
    /// <summary>
    /// Implementers report their Pool_Type, accept their owning list as object, and restore
    /// themselves.
    /// </summary>
    public interface Pool_Unit
    {
        Pool_Type state();
        void setParentList(object parentList);
        void restore();
    }
}
