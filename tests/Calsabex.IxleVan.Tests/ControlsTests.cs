using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Hosting;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using App.Uploads;
using Calsabex.IxleVan.Web.Controls;
using Calsabex.IxleVan.Web.Mvc;
using Xunit;
using S = Calsabex.IxleVan.Web.Mvc.UploadProgressBar;

namespace Calsabex.IxleVan.Tests
{
    public class ControlsTests
    {
        // Nothing in the library implements ContainerControl; this one queues a script entry
        // (through ConnectionHelper) around the two marker controls.
        class Box : WebControlBase, ContainerControl { }

        class TestPage : Page
        {
            public bool WithForm;

            protected override void OnInit(EventArgs e)
            {
                Box box = new Box { ID = "box" };
                box.Controls.Add(new Web.Controls.UploadProgressBar { ID = "bar" });
                box.Controls.Add(new FileListRemoveCommand { ID = "remove" });
                box.Controls[1].Controls.Add(new LiteralControl("[x]"));
                Control parent = this;
                if (WithForm)
                    Controls.Add(parent = new HtmlForm { ID = "form" });
                parent.Controls.Add(box);
                ProgressScripts.AddScriptName("named();");
                base.OnInit(e);
            }
        }

        // Runs the page's lifecycle in a request of its own. Mono's SimpleWorkerRequest maps paths
        // only under an application path, which the test domain has to be given.
        static string RenderPage(bool withForm)
        {
            TestPage page = new TestPage { WithForm = withForm };
            StringWriter html = new StringWriter();
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", Path.GetTempPath());
            HttpContext.Current = new HttpContext(new SimpleWorkerRequest("default.aspx", "", html));
            try
            {
                ((IHttpHandler)page).ProcessRequest(HttpContext.Current);
                HttpContext.Current.Response.Flush();
            }
            finally
            {
                HttpContext.Current = null;
            }
            return html.ToString();
        }

        // The box's entry, as StyleAttributeWriter writes ConnectionHelper's script and data.
        static readonly string BoxScript = S.DecodeString2(1093363822) + S.DecodeString4(147534860) + S.DecodeString5(1898479339)
            + "id" + S.DecodeText(538865083) + S.LookupString(1604208115) + "box" + S.LookupString(1604208115) + S.DecodeString4(147534863);

        [Fact]
        public void PageRendersMarkersAndRegistersQueuedScriptsOnceInOrder()
        {
            string html = RenderPage(true);

            Assert.Contains("<" + S.DecodeString5(1898479356) + " id=\"bar\" class=\"" + S.DecodeString2(1093363834) + "\" style=\"" + S.DecodeString2(1093363833) + ":" + S.LookupString(1604208100) + ";\">", html);
            Assert.Contains("<" + S.DecodeString5(1898479329) + " id=\"remove\" class=\"" + S.DecodeString2(1093363832) + "\">", html);
            Assert.Matches("\\[x\\][^<]*</" + S.DecodeString5(1898479329) + ">\\s*</div>\\s*<script type=\"text/javascript\">//<!\\[CDATA\\[\\s*" + Regex.Escape(BoxScript) + "\\s*named\\(\\);//\\]\\]></script>\\s*</form>", html);
            Assert.Equal(html.IndexOf(BoxScript), html.LastIndexOf(BoxScript));
        }

        [Fact]
        public void PageWithoutFormWritesScriptsAfterLastScriptedControl()
        {
            Assert.Matches("</div><script type=\"text/javascript\">\\s*" + Regex.Escape(BoxScript) + "\\s*named\\(\\);\\s*</script>$", RenderPage(false));
        }

        [Fact]
        public void MvcUploadProgressBarRenders()
        {
            StringWriter html = new StringWriter();
            new S().Render(new HtmlTextWriter(html));

            Assert.Matches("^<" + S.DecodeString5(1898479356) + " " + S.DecodeText(538865074) + "=\"" + S.DecodeString2(1093363834) + "\" style=\"" + S.LookupString(1604208043) + ":" + S.DecodeString(1633892448) + ";\">\\s*</" + S.DecodeString5(1898479356) + ">$", html.ToString());

            // With no class, the given style is still written.
            html = new StringWriter();
            HtmlTextWriter writer = new HtmlTextWriter(html);
            ProgressScripts.WriteControlAttributes(writer, null, "", "color:red", null);
            writer.RenderBeginTag("i");
            Assert.Equal("<i " + S.DecodeText(538865075) + "=\"color:red\">", html.ToString());
        }

        [Fact]
        public void ModelBinderBindsTheSessionTheRequestNames()
        {
            TestSite.Site.Run("handler=progress&cancel=1&uploadSessionId=b1&uploadRequestId=r1");

            Assert.Equal("b1", TestSite.Site.Bind("uploadSessionId=b1"));
            Assert.Null(TestSite.Site.Bind(""));
        }
    }
}
