using System.ComponentModel.DataAnnotations;

namespace cyrelor.Shared.Extensions
{
    /// <summary>
    /// A page of a list job, read from the query string: which page, how many items, and the
    /// job's own search options (e.g. ?pageNumber=2&amp;pageSize=10&amp;searchOptions.searchText=ann).
    /// </summary>
    public class SearchPageRequest<T> where T : class
    {
        [Range(1, int.MaxValue)]
        public int PageNumber { get; set; } = 1;

        [Range(1, int.MaxValue)]
        public int PageSize { get; set; } = 10;

        public T? SearchOptions { get; set; }
    }
}
