/*
 * Castle Windsor handler selector that, whenever IEmailer is resolved, picks a HubEmailer
 * component if one is registered.
 */
using System;
using System.Linq;
using TORRADOR.Library.Email;
using Castle.Core;
using Castle.MicroKernel;

namespace TORRADOR.ExpenseLogger.WebUI
{
    public class EmailerHandlerSelector : IHandlerSelector
    {
        public bool HasOpinionAbout(string key, Type service)
        {
            return service == typeof(IEmailer);   
        }

        public IHandler SelectHandler(string key, Type service, IHandler[] handlers)
        {
            var hubEmailerHandlers = handlers.Where(h => h.ComponentModel.Implementation == typeof(HubEmailer));

            if (hubEmailerHandlers != null && hubEmailerHandlers.Count() > 0)
            {
                return hubEmailerHandlers.First();
            }

            // With no HubEmailer registered, the first other handler wins; First throws if none
            // exist.
            var otherEmailerHandlers = handlers.Where(h => h.ComponentModel.Implementation != typeof(HubEmailer));
            return otherEmailerHandlers.First();
        }
    }
}
