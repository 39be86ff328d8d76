/*
 * Integration tests that run the whole app in memory through WebApplicationFactory and drive the
 * Foos endpoints with form-encoded posts, checking the exact JSON returned. xUnit builds a new
 * instance per test, so each test gets its own empty SQLite file. Post checks the status before
 * returning the body.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Data.Sqlite;
using Xunit;

namespace WebApplication11.Tests
{
    public class WebApplicationTests : IDisposable
    {
        /// <summary>
        /// A new temporary file per test instance, used as the SQLite database and deleted in
        /// Dispose.
        /// </summary>
        private readonly string database = Path.GetTempFileName();
        private readonly WebApplicationFactory<Program> factory;
        private readonly HttpClient client;

        public WebApplicationTests()
        {
            // Overrides the DefaultConnection string that Program reads, so the app uses this
            // test's file.
            factory = new WebApplicationFactory<Program>().WithWebHostBuilder(builder => builder.UseSetting("ConnectionStrings:DefaultConnection", "Data Source=" + database));
            client = factory.CreateClient();
        }

        public void Dispose()
        {
            factory.Dispose();
            // Pooled SQLite connections can keep the file open and make the delete fail, so the
            // pools are cleared first.
            SqliteConnection.ClearAllPools();
            File.Delete(database);
        }

        private async Task<string> Post(string path, string form, HttpStatusCode status = HttpStatusCode.OK)
        {
            HttpResponseMessage response = await client.PostAsync(path, new StringContent(form, Encoding.UTF8, "application/x-www-form-urlencoded"));
            Assert.Equal(status, response.StatusCode);
            return await response.Content.ReadAsStringAsync();
        }

        /// <summary>
        /// Each insert is awaited before the next, so records get keys in call order.
        /// </summary>
        private async Task Insert(params string[] forms)
        {
            foreach (string form in forms)
            {
                await Post("/Foos/Insert", form);
            }
        }

        [Fact]
        public async Task InsertStoresTheRecord()
        {
            // On an empty database the first record gets key 1, and the JSON uses camelCase names.
            Assert.Equal("{\"key\":1,\"name\":\"Alpha\"}", await Post("/Foos/Insert", "Name=Alpha"));
            Assert.Contains("\"count\":1", await Post("/Foos/DataSource", ""));
        }

        [Fact]
        public async Task UpdateRenamesTheRecord()
        {
            await Insert("Name=Alpha");
            Assert.Equal("{\"key\":1,\"name\":\"Bravo\"}", await Post("/Foos/Update", "Key=1&Name=Bravo"));
            // aggregate is null when the request asks for no aggregates.
            Assert.Equal("{\"result\":[{\"key\":1,\"name\":\"Bravo\"}],\"count\":1,\"aggregate\":null}", await Post("/Foos/DataSource", ""));
        }

        [Fact]
        public async Task RemoveDeletesTheRecordAndAnswersNotFoundForAMissingKey()
        {
            await Insert("Name=Alpha");
            Assert.Equal("{\"key\":1,\"name\":\"Alpha\"}", await Post("/Foos/Remove", "key=1"));
            Assert.Contains("\"count\":0", await Post("/Foos/DataSource", ""));
            // Removing the same key again is expected to answer 404 instead of OK.
            await Post("/Foos/Remove", "key=1", HttpStatusCode.NotFound);
        }

        [Fact]
        public async Task DataSourceFiltersCountsAggregatesSortsAndPages()
        {
            await Insert("Name=Alpha", "Name=Bravo", "Name=Charlie", "Name=Delta", "Name=Echo");
            // Contains A ignoring case keeps Alpha, Bravo, Charlie and Delta but not Echo, so
            // count is 4, taken before paging. Name descending gives Delta, Charlie, Bravo, Alpha;
            // skipping 1 and taking 2 leaves Charlie and Bravo. The aggregate lists the Key of all
            // four filtered records.
            Assert.Equal("{\"result\":[{\"key\":3,\"name\":\"Charlie\"},{\"key\":2,\"name\":\"Bravo\"}],\"count\":4,\"aggregate\":[{\"Key\":1},{\"Key\":2},{\"Key\":3},{\"Key\":4}]}",
                await Post("/Foos/DataSource", "Skip=1&Take=2&Sorted[0].Name=Name&Sorted[0].Direction=descending&Where[0].Field=Name&Where[0].Operator=contains&Where[0].Value=A&Where[0].IgnoreCase=true&Aggregates[0].Field=Key"));
        }

        [Fact]
        public async Task CurrentUserIsNoneWhenNobodyIsSignedIn()
        {
            // With nobody signed in the endpoint is expected to answer 204 No Content.
            Assert.Equal(HttpStatusCode.NoContent, (await client.GetAsync("/Foos/CurrentUser")).StatusCode);
        }

        [Fact]
        public async Task HomePagesRender()
        {
            Assert.Contains("<h2>WebApplication11</h2>", await client.GetStringAsync("/"));
            Assert.Contains("Your application description page.", await client.GetStringAsync("/Home/About"));
            Assert.Contains("Your contact page.", await client.GetStringAsync("/Home/Contact"));
            Assert.Contains("An error occurred", await client.GetStringAsync("/Home/Error"));
        }

        [Fact]
        public async Task FoosPageServesTheGrid()
        {
            Assert.Contains("/Foos/DataSource", await client.GetStringAsync("/Foos"));
        }

        /// <summary>
        /// With keys 2, 10 and 3, Key &gt; 3 keeps only 10 and Key &gt;= 3 keeps 10 and 3, which
        /// holds only if compared as numbers, since the string 10 sorts before 3. ALPHA equals both
        /// Alphas only with IgnoreCase; every name contains a lowercase a, and only the two Alphas
        /// end with one.
        /// </summary>
        [Theory]
        [InlineData("Key", "greaterthanorequal", "3", false, 2)]
        [InlineData("Key", "greaterthan", "3", false, 1)]
        [InlineData("Key", "lessthanorequal", "3", false, 2)]
        [InlineData("Key", "lessthan", "3", false, 1)]
        [InlineData("Name", "equal", "ALPHA", true, 2)]
        [InlineData("Name", "equal", "ALPHA", false, 0)]
        [InlineData("Name", "notequal", "Alpha", false, 1)]
        [InlineData("Name", "startswith", "B", false, 1)]
        [InlineData("Name", "endswith", "a", false, 2)]
        [InlineData("Name", "contains", "a", false, 3)]
        public async Task DataSourceFilterOperatorsCompareNumbersAsNumbers(string field, string filter, string value, bool ignoreCase, int count)
        {
            await Insert("Key=2&Name=Bravo", "Key=10&Name=Alpha", "Key=3&Name=Alpha");
            // The trailing comma stops an expected count of 1 from also matching 10.
            Assert.Contains($"\"count\":{count},", await Post("/Foos/DataSource", $"Where[0].Field={field}&Where[0].Operator={filter}&Where[0].Value={value}&Where[0].IgnoreCase={ignoreCase}"));
        }

        [Fact]
        public async Task DataSourceKeepsRecordsMatchingEveryFilterAndSortsByEachKeyInTurn()
        {
            await Insert("Key=2&Name=Bravo", "Key=10&Name=Alpha", "Key=3&Name=Alpha");
            // All Where entries must hold, so only key 3 is both named Alpha and below 5.
            Assert.Contains("\"result\":[{\"key\":3,\"name\":\"Alpha\"}],\"count\":1,",
                await Post("/Foos/DataSource", "Where[0].Field=Name&Where[0].Operator=equal&Where[0].Value=Alpha&Where[1].Field=Key&Where[1].Operator=lessthan&Where[1].Value=5"));
            // Sorts without a Direction run ascending, Name first then Key, so the Alphas come as
            // 3 then 10 ahead of Bravo.
            Assert.Contains("\"result\":[{\"key\":3,\"name\":\"Alpha\"},{\"key\":10,\"name\":\"Alpha\"},{\"key\":2,\"name\":\"Bravo\"}],",
                await Post("/Foos/DataSource", "Sorted[0].Name=Name&Sorted[1].Name=Key"));
        }
    }
}
