/*
 * Steers Castle Windsor's resolution of IEmailer: among the registered implementations, a
 * HubEmailer component wins, and otherwise the first non-HubEmailer handler is used.
 */
using TORRADOR.Library.Email;

using Castle.MicroKernel;

using System;
using System.Linq;

namespace TORRADOR.Library.Email.CastleIOC
{
    public class EmailerHandlerSelector : IHandlerSelector
    {
        public bool HasOpinionAbout (string key, Type service)
        {
            return service == typeof (IEmailer);
        }

        public IHandler SelectHandler (string key, Type service, IHandler[] handlers)
        {
            var hubEmailerHandlers = handlers.Where (h => h.ComponentModel.Implementation == typeof (HubEmailer)).ToList ();

            // With no HubEmailer, every handler is non-HubEmailer, so First throws
            // InvalidOperationException only when the handlers array is empty.
            return hubEmailerHandlers.Any () ? hubEmailerHandlers.First () : handlers.First (h => h.ComponentModel.Implementation != typeof (HubEmailer));
        }
    }
}
