/*
 * Identity user type that adds nothing to IdentityUser; DataContext stores it.
 */
using Microsoft.AspNetCore.Identity;

namespace WebApplication11.Models
{
    public class ApplicationUser : IdentityUser
    {
    }
}
