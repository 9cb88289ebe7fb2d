namespace TopNews
{
    public partial class HomePage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::TopNews.TopNews TopNews1;
    }
}
