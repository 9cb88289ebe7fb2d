/*
 * Home page code-behind; it holds a TopNews control and runs no load logic itself.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace TopNews
{
    public partial class HomePage : System.Web.UI.Page
    {
        /// <summary>
        /// Empty, so page loads rely entirely on the TopNews control's own handler.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
