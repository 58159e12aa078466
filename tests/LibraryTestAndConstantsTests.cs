using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using log4net.Appender;
using log4net.Config;
using TORRADOR.Library.Constants;
using TORRADOR.Library.Test.Attributes;
using TORRADOR.Library.Test.Helpers;
using Xunit;

namespace TORRADOR.Tests
{
    public class LibraryTestAndConstantsTests
    {
        /// <summary>
        /// HasMembers with ordering checks declaration order, so First must stay declared before
        /// Second.
        /// </summary>
        public class Ordered
        {
            public void First() { }
            public void Second() { }
        }

        [Fact]
        public void MemberHelperChecksPresenceAndOrder()
        {
            string reason;
            // The true argument makes order count as well as presence.
            Assert.True(MemberHelper.HasMembers(typeof(Ordered), new[] { "First", "Second" }, true, out reason));
            Assert.False(MemberHelper.HasMembers(typeof(Ordered), new[] { "Second", "First" }, true, out reason));
            Assert.Equal("Expected 'First' after 'Second' in Ordered", reason);
            Assert.False(MemberHelper.HasMembers(new Ordered(), new[] { "First", "Third" }, out reason));
            Assert.Equal("Member does not exist Ordered.Third", reason);
        }

        [Fact]
        public void IOResourceHelperWritesAResourceAndDeletesItWithItsEmptyFolders()
        {
            var root = Repo.TempDir();
            // This file keeps the root from being empty, so removing empty folders stops there.
            File.WriteAllText(Path.Combine(root, "keep.txt"), "");
            var folder = Path.Combine(root, "a", "b");

            // Folders a and b don't exist yet; writing the resource creates them.
            var written = IOResourceHelper.CreateResourceAtPath(GetType().Assembly, "TORRADOR.Tests.Data", "sample.txt", folder);

            Assert.Equal("embedded sample\n", File.ReadAllText(written));
            IOResourceHelper.DeleteResourceFromDisk(written);
            // Both a and a/b went once the file was removed; the root stays because of keep.txt.
            Assert.False(Directory.Exists(Path.Combine(root, "a")));
            Assert.True(Directory.Exists(root));
            Assert.Throws<Exception>(() => IOResourceHelper.CreateResourceAtPath(GetType().Assembly, "TORRADOR.Tests.Data", "none.txt", folder));
        }

        [Fact]
        public void FrameworkLookupsMapLabelsToVersions()
        {
            // Keys are exact labels: "4.0" is present but "4" is not.
            Assert.Equal(DotNet.Framework.v2_0, DotNet.FrameworkReverseLookUp["2"]);
            Assert.Equal("v4.0", DotNet.FrameworkLookup[DotNet.FrameworkReverseLookUp["4.0"]]);
            Assert.False(DotNet.FrameworkReverseLookUp.ContainsKey("4"));
        }

        /// <summary>
        /// Overrides only what this test reaches; the other HttpContextBase and HttpResponseBase
        /// members throw NotImplementedException.
        /// </summary>
        private class Context : HttpContextBase
        {
            private readonly HttpResponseBase m_response = new Response();
            public override bool IsCustomErrorEnabled { get { return true; } }
            public override HttpResponseBase Response { get { return m_response; } }
        }

        private class Response : HttpResponseBase
        {
            public override void Clear() { }
            public override int StatusCode { get; set; }
            public override bool TrySkipIisCustomErrors { get; set; }
        }

        [Fact]
        public void ElmahErrorHandlerRecordsTheErrorsItHandles()
        {
            var memory = new MemoryAppender();
            // The memory appender keeps every logged event, so the test can find the one the
            // handler signals.
            BasicConfigurator.Configure(memory);
            var routes = new RouteData();
            routes.Values["controller"] = "Home";
            routes.Values["action"] = "Index";
            var context = new ExceptionContext(new ControllerContext(new Context(), routes, new EmptyController()), new InvalidOperationException("boom"));

            new ElmahErrorHandlerAttribute().OnException(context);

            Assert.True(context.ExceptionHandled);
            Assert.Contains(memory.GetEvents(), e => e.ExceptionObject is InvalidOperationException && e.LoggerName == "Elmah.ErrorSignal");
        }

        /// <summary>
        /// A ControllerContext needs a controller; this one has no actions.
        /// </summary>
        private class EmptyController : Controller { }
    }
}
