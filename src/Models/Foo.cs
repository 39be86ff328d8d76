/*
 * Record stored in the Foos table, keyed by the integer Key; CopyTo writes both properties onto
 * another instance.
 */
using System.ComponentModel.DataAnnotations;

namespace WebApplication11.Models
{
    public class Foo : IModel<Foo, int>
    {
        [Key]
        public int Key { get; set; }
        public string Name { get; set; }

        public void CopyTo(ref Foo model)
        {
            model.Key = Key;
            model.Name = Name;
        }
    }
}
