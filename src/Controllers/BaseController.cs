/*
 * Gives controllers shared access to the data context and the user and role managers passed in
 * through the constructor. The generic variant adds grid data endpoints: DataSource, Update,
 * Insert and Remove pass their input to a DataSourceHandler and return its result. The constructor
 * builds that handler and gives it a reference back to this controller.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.AspNetCore.Mvc;
using Syncfusion.JavaScript;
using WebApplication11.Data;
using WebApplication11.Models;

namespace WebApplication11.Controllers
{
    public class BaseController : Controller
    {
        public DataContext DB { get; private set; }
        public BaseController(DataContext context, UserManager<ApplicationUser> usermanager, RoleManager<IdentityRole> rolemanager)
        {
            DB = context;
            UserManager = usermanager;
            RoleManager = rolemanager;
        }
        public UserManager<ApplicationUser> UserManager { get; private set; }
        public RoleManager<IdentityRole> RoleManager { get; private set; }
        /// <summary>
        /// Looks up the signed-in user by the identity name; when the request has no name, it
        /// returns null without calling UserManager.
        /// </summary>
        public async Task<ApplicationUser> CurrentUser()
        {
            return User.Identity.Name != null ? await UserManager.FindByNameAsync(User.Identity.Name) : default(ApplicationUser);
        }

    }
    public class BaseController<M, K> : BaseController where M : class, IModel<M, K>, new()
    {

        public BaseController(DataContext context, UserManager<ApplicationUser> usermanager, RoleManager<IdentityRole> rolemanager) : base(context, usermanager, rolemanager)
        {
            SetDataSourceHandler();
        }
        /// <summary>
        /// The constructor calls this virtual method, so an override runs before the derived
        /// constructor body and must not rely on anything that body sets.
        /// </summary>
        public virtual void SetDataSourceHandler()
        {
            DataSourceHandler = new DataSourceHandler<M, K>()
            {
                Controller = this
            };
        }
        public ActionResult DataSource(DataManager dm)
        {
            return DataSourceHandler.DataSource(dm);
        }
        public virtual async Task<IActionResult> Update(M value)
        {
            return await DataSourceHandler.UpdateAsync(value);
        }
        public virtual async Task<IActionResult> Insert(M value)
        {
            return await DataSourceHandler.InsertAsync(value);
        }
        public virtual async Task<IActionResult> Remove(K key)
        {
            return await DataSourceHandler.RemoveAsync(key);
        }
        /// <summary>
        /// The public setter lets the handler be replaced after construction.
        /// </summary>
        public DataSourceHandler<M, K> DataSourceHandler { get; set; }
    }
}
