/*
 * Starts the web app: registers a SQLite-backed DataContext, Identity stored through that same
 * context, and MVC controllers with views, then builds the app, creates the database schema and
 * serves the default route.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using WebApplication11.Data;
using WebApplication11.Models;

namespace WebApplication11
{
    public class Program
    {
        public static void Main(string[] args)
        {
            WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
            // The connection string is read from ConnectionStrings:DefaultConnection, the key the
            // tests override to point at a temporary file.
            builder.Services.AddDbContext<DataContext>(options => options.UseSqlite(builder.Configuration.GetConnectionString("DefaultConnection")));
            builder.Services.AddIdentity<ApplicationUser, IdentityRole>().AddEntityFrameworkStores<DataContext>();
            builder.Services.AddControllersWithViews();

            WebApplication app = builder.Build();
            using (IServiceScope scope = app.Services.CreateScope())
            {
                // DataContext is registered as scoped, so it must be resolved inside a scope;
                // EnsureCreated builds tables from the model without migrations.
                scope.ServiceProvider.GetRequiredService<DataContext>().Database.EnsureCreated();
            }
            // Registered ahead of authentication and routing so exceptions they raise are handled
            // by the Error page.
            app.UseExceptionHandler("/Home/Error");
            app.UseAuthentication();
            app.MapControllerRoute("default", "{controller=Home}/{action=Index}/{id?}");
            app.Run();
        }
    }
}
