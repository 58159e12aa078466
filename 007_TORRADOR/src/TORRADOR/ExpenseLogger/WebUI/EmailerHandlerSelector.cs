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
            var gmailerHandlers = handlers.Where(h => h.ComponentModel.Implementation == typeof(HubEmailer));

            if (gmailerHandlers != null && gmailerHandlers.Count() > 0)
            {
                return gmailerHandlers.First();
            }

            var normailerHandlers = handlers.Where(h => h.ComponentModel.Implementation != typeof(HubEmailer));
            return normailerHandlers.First();
        }
    }
}
