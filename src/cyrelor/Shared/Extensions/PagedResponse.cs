using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;

namespace cyrelor.Shared.Extensions
{
    /// <summary>
    /// One page of a list: its items and the count of all items that matched.
    /// </summary>
    public class PagedResponse<T>
    {
        public List<T> Items { get; set; } = new();
        public int TotalCount { get; set; }
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
    }

    public static class PagingExtensions
    {
        /// <summary>
        /// Counts the query, then reads the requested page of it. The query must already be ordered.
        /// </summary>
        public static async Task<PagedResponse<T>> ToPagedResponseAsync<T, TOptions>(this IQueryable<T> query, SearchPageRequest<TOptions> request)
            where TOptions : class
        {
            return new PagedResponse<T>
            {
                TotalCount = await query.CountAsync(),
                Items = await query.Skip((request.PageNumber - 1) * request.PageSize).Take(request.PageSize).ToListAsync(),
                PageNumber = request.PageNumber,
                PageSize = request.PageSize
            };
        }

        /// <summary>
        /// Orders the query by the key, descending when asked.
        /// </summary>
        public static IOrderedQueryable<T> OrderByDirection<T, TKey>(this IQueryable<T> query, Expression<Func<T, TKey>> key, bool descending)
            => descending ? query.OrderByDescending(key) : query.OrderBy(key);
    }
}
