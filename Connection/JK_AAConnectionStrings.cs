/*
 * Reads the web.config connection string once and shares it as a static string.
 */
using System.Web.Configuration;

namespace Connection
{
    public class JK_AAConnectionStrings
    {
        public JK_AAConnectionStrings() { }
        /// <summary>
        /// Set when the class is first used, so later web.config edits aren't picked up.
        /// </summary>
        public static readonly string connStr = WebConfigurationManager.ConnectionStrings["JK_ERP_ConnectionString"].ConnectionString;
    }
}
