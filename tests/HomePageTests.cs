/*
 * Starts the site with a bash script, waits until Default.aspx answers, and shares one HttpClient
 * with the tests. Through the xUnit class fixture, the site starts once for all tests in
 * HomePageTests and is killed after them. The tests check the fetchAllNews JSON callback, the
 * rejection of a callback name that differs only in case, and normal page rendering.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace TopNews.Tests
{
    /// <summary>
    /// Starts the site the way the README does and stops it after the tests.
    /// </summary>
    public class Site : IDisposable
    {
        public readonly HttpClient Client = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:8080/") };
        /// <summary>
        /// Started in a field initializer, so the script is already running when the constructor
        /// begins polling; the path climbs four folders from the test output directory.
        /// </summary>
        readonly Process start = Process.Start("bash", Path.Combine(AppContext.BaseDirectory, "../../../../start.sh"));

        public Site()
        {
            // The first request compiles the page, so wait until the site answers.
            for (int i = 0; i < 180; i++, Thread.Sleep(1000))
            {
                try
                {
                    if (Client.GetAsync("Default.aspx").Result.IsSuccessStatusCode)
                        return;
                }
                catch (AggregateException) { }
            }
            // Kills the script before throwing, because no caller receives an object whose
            // constructor threw and so cannot dispose it.
            Dispose();
            throw new TimeoutException("The site did not answer");
        }

        public void Dispose()
        {
            // Passing true kills the whole process tree, including the server the script launched.
            start.Kill(true);
        }
    }

    public class HomePageTests : IClassFixture<Site>
    {
        readonly HttpClient client;

        public HomePageTests(Site site)
        {
            client = site.Client;
        }

        [Fact]
        public async Task FetchAllNewsReturnsTheFourItemsAsJson()
        {
            var response = await client.GetAsync("Default.aspx?Callback=fetchAllNews");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Equal("application/json", response.Content.Headers.ContentType.MediaType);

            var items = JsonDocument.Parse(await response.Content.ReadAsStringAsync()).RootElement.EnumerateArray().ToList();
            Assert.Equal(4, items.Count);
            for (int i = 0; i < items.Count; i++)
            {
                Assert.Equal("Group " + (i + 1), items[i].GetProperty("Title").GetString());
                // Checks both the property names and their order.
                Assert.Equal(new[] { "Title", "imgSrc", "imgSrcLink", "imgThumbSrc", "Summary", "newsDate" },
                    items[i].EnumerateObject().Select(p => p.Name));
            }

            string imgSrc = items[0].GetProperty("imgSrc").GetString();
            Assert.Equal("/img/news1.jpg", imgSrc);
            // Confirms the image path in the JSON is actually served.
            Assert.Equal(HttpStatusCode.OK, (await client.GetAsync(imgSrc)).StatusCode);
        }

        [Fact]
        public async Task UnknownCallbackAnswersInvalidCallbackMethod()
        {
            // Only the capital F differs from the valid name.
            var response = await client.GetAsync("Default.aspx?Callback=FetchAllNews");
            Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
            Assert.Equal("Invalid Callback Method", await response.Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task NoCallbackRendersThePage()
        {
            var response = await client.GetAsync("Default.aspx");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            // With no Callback parameter, the server returns the page markup instead of JSON.
            Assert.Contains("id=\"form1\"", await response.Content.ReadAsStringAsync());
        }
    }
}
