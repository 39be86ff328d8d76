/*
 * Serves a Syncfusion DataManager request over the entity set M, and inserts, updates and deletes
 * its records. The DB property reads the context from Controller, so Controller must be set before
 * any method touches data. DataSource filters, counts, aggregates, sorts and pages the records in
 * that order, then returns the page as JSON. Each write method saves at once and echoes the entity
 * back.
 */
using Microsoft.AspNetCore.Mvc;
using Syncfusion.JavaScript;
using Syncfusion.JavaScript.DataSources;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Syncfusion.Linq;
using System.Diagnostics;

using WebApplication11.Models;
using WebApplication11.Controllers;



namespace WebApplication11.Data
{
    public class DataSourceHandler<M,K>
               where M : class, IModel<M,K>, new()
    {
        public BaseController Controller { get; set; }

        /// <summary>
        /// Virtual so a derived handler can supply a narrower source; DataSource applies every
        /// request operation on top of what this returns.
        /// </summary>
        public virtual IEnumerable GetAllRecords()
        {

            return DB.Set<M>();
        }

        public DataContext DB
        {
            get { return Controller.DB; }
        }




        public ActionResult DataSource(DataManager dm)
        {
            DataResult result = new DataResult();
            DataOperations operation = new DataOperations();

            IEnumerable DataSource = GetAllRecords();

            // The first predicate's operator is the one passed for joining all of the predicates.
            if (dm.Where != null && dm.Where.Count > 0)
                DataSource = operation.PerformWhereFilter(DataSource, dm.Where, dm.Where[0].Operator);

            // Counted after filtering but before paging, so the client gets the total number of
            // matches: with 40 matches and Take 10, the count is still 40.
            result.count = DataSource.ToList<M>().Count();




            // Aggregates are taken from the filtered, unpaged data, so they cover every match and
            // not only the returned page.
            if (dm.Aggregates != null)
            {
                List<string> AggregateFields = new List<string>();
                for (int i = 0; i < dm.Aggregates.Count; i++) AggregateFields.Add(dm.Aggregates[i].Field);
                result.aggregate = operation.PerformSelect(DataSource, AggregateFields);

            }
            if (dm.Sorted != null)
                DataSource = operation.PerformSorting(DataSource, dm.Sorted);


            // Skip runs after sorting and before Take: with Skip 20 and Take 10, the third page of
            // ten comes back.
            if (dm.Skip > 0)
                DataSource = operation.PerformSkip(DataSource, dm.Skip);

            if (dm.Take > 0)
                DataSource = operation.PerformTake(DataSource, dm.Take);

            List<M> Records = new List<M>();
            foreach (M record in DataSource)
                Records.Add(record);

            result.result = Records;
            foreach (var item in result.result)
            {
                Debug.WriteLine("{0}", item);

            }
            return Controller.Json(result);

        }

        //derived controllers may also override these methods

        public virtual async Task<IActionResult> UpdateAsync(M value)
        { 

            DB.Update(value);
            await DB.SaveChangesAsync();
            return Controller.Json(value);

        }

        //derived controllers may also override these methods
        public virtual async Task<IActionResult> InsertAsync(M value)
        {
            DB.Add(value);
            await DB.SaveChangesAsync();
            return Controller.Json(value);
        }

        //derived controllers may also override these methods
        public virtual async Task<IActionResult> RemoveAsync(K key)
        {

            // If no record matches the key, null comes back and the reply is Not Found.
            var data = await Extensions.FindAsync<M, K>(DB.Set<M>(), key);
            if (data == null)
                return Controller.NotFound();
            DB.Remove(data);
            await DB.SaveChangesAsync();
            return Controller.Json(data);
        }





    }


}
