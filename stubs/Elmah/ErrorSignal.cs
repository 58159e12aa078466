// Stand-in for ELMAH's ErrorSignal (no registry here serves ELMAH). Only the members the project
// calls: FromCurrentContext() and Raise(Exception). A raised error is recorded through log4net,
// with the URL of the request it happened in when there is one.
using System;
using System.Web;
using log4net;

namespace Elmah
{
    public sealed class ErrorSignal
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(ErrorSignal));

        private readonly HttpContext m_context;

        private ErrorSignal(HttpContext context)
        {
            m_context = context;
        }

        public static ErrorSignal FromCurrentContext()
        {
            return new ErrorSignal(HttpContext.Current);
        }

        public void Raise(Exception e)
        {
            string url = m_context == null ? "(no request)" : m_context.Request.RawUrl;
            log.Error("ELMAH: unhandled error at " + url, e);
        }
    }
}
