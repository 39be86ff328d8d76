/*
 * Serves Foo records with int keys; the inherited actions handle data source, insert, update and
 * remove, and Index returns its view.
 */
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.AspNetCore.Mvc;
using System.Threading.Tasks;
using WebApplication11.Data;
using WebApplication11.Models;

namespace WebApplication11.Controllers
{
    public class FoosController : BaseController<Foo, int>
    {
        public FoosController(DataContext context, UserManager<ApplicationUser> usermanager, RoleManager<IdentityRole> rolemanager) : base(context, usermanager, rolemanager)
        {

        }

        public async Task<IActionResult> Index()
        {
            return View();
        }

    }
}
