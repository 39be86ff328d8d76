/*
 * Contract for copying values into a referenced M and exposing an N key.
 */
using System.Linq.Expressions;

namespace WebApplication11.Models
{
    public interface IModel<M, N>
    {
        void CopyTo(ref M model);
        N Key { get; }
    }
}
