/*
 * Returns the first entity whose Key equals the given key, or null when none matches, through
 * Entity Framework Core's FirstOrDefaultAsync.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;

using WebApplication11.Models;

namespace WebApplication11.Data
{
    public static class Extensions
    {


        public static async Task<M> FindAsync<M,N>(this DbSet<M> dbset, N key)
        where M : class, IModel<M,N>
        {
            return await dbset.FirstOrDefaultAsync(a => a.Key.Equals(key));
        }


    }
}
