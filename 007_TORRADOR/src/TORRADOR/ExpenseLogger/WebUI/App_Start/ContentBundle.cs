/*
 * Lists the content bundles as enum members, each tagged with a StringValue attribute holding its
 * text key, such as "css-main" for CSSMain.
 */
using System.Web.Mvc;
using System.Web;
using SquishIt.Framework;
using SquishIt.Framework.Css;
using SquishIt.Framework.JavaScript;
using SquishIt.Framework.Utilities;
using WebExtras.Core;

namespace TORRADOR.ExpenseLogger.WebUI.App_Start
{
    /// <summary>
    /// Members get the default int values 0 through 4 in declaration order.
    /// </summary>
    public enum ContentBundle
    {
        [StringValue("css-main")]
        CSSMain,

        [StringValue("js-base")]
        JSBase,

        [StringValue("js-other")]
        JSOther,

        [StringValue("js-datatables")]
        JSDatatables,

        [StringValue("js-flot")]
        JSFlot
    }
}
