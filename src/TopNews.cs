using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace TopNews
{
    public class TopNews : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only requests that carry a "Callback" parameter, from the query string, form,
            // cookies or server variables, are treated as callbacks; ordinary page loads skip this
            // block.
            string sRequestParams = Request.Params["Callback"];
            if (string.IsNullOrEmpty(sRequestParams) == false)
            {
                //the request is a callback method, invoke the C# method callback
                HandleCallbacks();


                string data = "";
                byte[] byteData = new byte[Request.ContentLength];
                //now, we will read the data from the InputStream of the request
                Request.InputStream.Read(byteData, 0, Request.ContentLength);
                //convert the data as string
                data = System.Text.Encoding.UTF8.GetString(byteData);

            }
        }

        /// <summary>
        /// Handle all requests passed to the page and call the appropriate callback method
        /// the list of methods should correspond exactly to the list of methods defined in the client
        /// CallbackConnector (javascript file)
        /// </summary>
        public void HandleCallbacks()
        {
            string strCallback = Request.Params["Callback"];

            if (strCallback != null)
            {
                switch (strCallback)
                {
                    // This name must match what the client sends exactly, because string switch
                    // cases are case-sensitive.
                    case "fetchAllNews":
                        {
                            //invoke the callback method, defined down here..
                            FetchAllNews();
                            // FetchAllNews ends the response itself, so the 500 reply below is
                            // reached only for unknown or empty callback names.
                            break;
                        }

                    default:
                        {
                            break;
                        }
                }
            }

            //default case
            Response.StatusCode = 500;
            Response.Write("Invalid Callback Method");
            Response.End();
        }


        /// <summary>
        /// Send the top news information to the client as json
        /// </summary>
        public void FetchAllNews()
        {
            // The list order is the order the items appear in the JSON array.
            List<NewsItem> newsItemArray = new List<NewsItem>();

            // ResolveUrl turns "~/" into a path under the application root, so the image links
            // still work when the site is not at the domain root.
            newsItemArray.Add(
                new NewsItem(
                    "Group 1",
                    ResolveUrl("~/img/news1.jpg"),
                    "http://www.yahoo.com",
                    ResolveUrl("~/img/news1.jpg"),
                    "This is a description about image 1 ...",
                    DateTime.Now.ToShortDateString()));

            newsItemArray.Add(
                new NewsItem(
                    "Group 2",
                    ResolveUrl("~/img/news2.jpg"),
                    "http://www.msn.com",
                    ResolveUrl("~/img/news2.jpg"),
                    "This is a description about image 2 ...",
                    DateTime.Now.ToShortDateString()));

            newsItemArray.Add(
                new NewsItem(
                    "Group 3",
                    ResolveUrl("~/img/news3.jpg"),
                    "http://www.msn.com",
                    ResolveUrl("~/img/news3.jpg"),
                    "This is a description about image 3 ...",
                    DateTime.Now.ToShortDateString()));

            newsItemArray.Add(
                new NewsItem(
                    "Group 4",
                    ResolveUrl("~/img/news4.jpg"),
                    "http://www.microsoft.com",
                    ResolveUrl("~/img/news4.jpg"),
                    "This is a description about image 4 ...",
                    DateTime.Now.ToShortDateString()));

            /// @brief Reset the content type to Json, otherwise the client browser will throw an exception
            /// when the control receive a json-string response from the server
            Response.ContentType = "application/json; charset=utf-8";

            /// @brief Write the json string to the client browser
            Response.Write(Newtonsoft.Json.JsonConvert.SerializeObject(newsItemArray));

            /// @brief End the request
            Response.End();
        }
    }

    /// <summary>
    /// Data-Structured object representing a single news item
    /// </summary>
    public class NewsItem
    {
        /// <summary>
        /// The public field names become the JSON keys, so renaming a field changes what the client
        /// script must read.
        /// </summary>
        public string Title = "";
        public string imgSrc = "";
        public string imgSrcLink = "";
        public string imgThumbSrc = "";
        public string Summary = "";
        public string newsDate = "";

        public NewsItem(string _Title, string _imgSrc, string _imgSrcLink, string _imgThumbSrc, string _Summary, string _newsDate)
        {
            Title = _Title;
            imgSrc = _imgSrc;
            imgSrcLink = _imgSrcLink;
            imgThumbSrc = _imgThumbSrc;
            Summary = _Summary;
            newsDate = _newsDate;
        }
    }
}
