using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using TORRADOR.ExpenseLogger.WebUI;
using Xunit;

namespace TORRADOR.Tests
{
    [Collection("Expenses database")]
    public class WebAppTests
    {
        private class Factory : WindsorControllerFactory
        {
            public Factory() : base(new Castle.Windsor.WindsorContainer().Kernel) { }

            public IController Instance(RequestContext context, Type type)
            {
                return GetControllerInstance(context, type);
            }
        }

        private class Context : HttpContextBase
        {
            private class PathOnlyRequest : HttpRequestBase
            {
                public override string Path { get { return "/Nowhere/AtAll"; } }
            }

            private readonly HttpRequestBase m_request = new PathOnlyRequest();
            public override HttpRequestBase Request { get { return m_request; } }
        }

        [Fact]
        public void TheContainerResolvesEveryController()
        {
            using (var container = MvcApplication.BuildContainer(Path.Combine(Repo.Root, "007_TORRADOR")))
            {
                var controllers = container.Kernel.GetAssignableHandlers(typeof(IController)).Select(h => h.ComponentModel.Implementation).ToList();
                foreach (var name in new[] { "About", "Account", "Expenses", "GraphicalStatistics", "Options", "RecurringExpenses", "Reminders", "Reporting", "Setup", "Statistics" })
                    Assert.Contains(controllers, t => t.Name == name + "Controller");
                foreach (var type in controllers)
                    Assert.IsAssignableFrom(type, container.Resolve(type));
            }
        }

        [Fact]
        public void TheControllerFactoryAnswers404ForAPathWithNoController()
        {
            var error = Assert.Throws<HttpException>(() => new Factory().Instance(new RequestContext(new Context(), new RouteData()), null));
            Assert.Equal(404, error.GetHttpCode());
        }

        [Fact]
        public void LogonAboutAndErrorPagesRender()
        {
            var web = new WebSession();
            string body;

            Assert.Equal(200, web.Get("/", out body));
            Assert.Equal("/Account/Logon", web.Url);
            Assert.Contains("<h2>Log on</h2>", body);

            Assert.Equal(200, web.Get("/About/GPLv3", out body));
            Assert.Contains("<h2>GNU General Public License v3</h2>", body);
            Assert.Contains("/Content/Inline/gpl-v3.html", body);

            Assert.Equal(404, web.Get("/NoSuchController/Here", out body));
            Assert.Contains("Sorry, an error occurred while processing your request.", body);
        }
    }
}
