namespace Models.Enums
{
    /// <summary>
    /// Stored by position; Retailer is 0.
    /// </summary>
    public enum AppUserRole
    {
        Retailer, //零售
        Supplier, //供应商
        FinalUser //终端用户
    }
}
