namespace cyrelor.Application.Responses
{
    /// <summary>
    /// An entry of a drop-down list: an id and the name shown for it.
    /// </summary>
    public class DropDownResponse
    {
        public Guid Id { get; set; }
        public string Name { get; set; } = string.Empty;
    }
}
