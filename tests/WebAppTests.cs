using Xunit;

namespace TORRADOR.Tests
{
    [Collection("Expenses database")]
    public class WebAppTests
    {
        [Fact]
        public void LogonAboutAndErrorPagesRender()
        {
            // A fresh session has no log-on cookie.
            var web = new WebSession();
            string body;

            // The status is 200 because the redirect to the log-on page is followed.
            Assert.Equal(200, web.Get("/", out body));
            Assert.Equal("/Account/Logon", web.Url);
            Assert.Contains("<h2>Log on</h2>", body);

            Assert.Equal(200, web.Get("/About/GPLv3", out body));
            Assert.Contains("<h2>GNU General Public License v3</h2>", body);
            Assert.Contains("/Content/Inline/gpl-v3.html", body);

            // Error statuses come back as the return value instead of as an exception.
            Assert.Equal(404, web.Get("/NoSuchController/Here", out body));
            Assert.Contains("Sorry, an error occurred while processing your request.", body);
        }
    }
}
