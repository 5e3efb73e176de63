namespace cyrelor.Shared.Enums
{
    /// <summary>
    /// The orders that the paged list jobs accept.
    /// </summary>
    public static class OrderByEnums
    {
        public enum GetAllUsersOrderBy
        {
            CreatedAt,
            FirstName,
            LastName,
            Email
        }

        public enum GetWorkLoadManagementOrderBy
        {
            CreatedAt,
            Name,
            PerDayCapacity
        }
    }
}
