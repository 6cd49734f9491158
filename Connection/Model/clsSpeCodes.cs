/*
 * Keeps the database executor and table-name source passed to its constructor, and defines no
 * query methods of its own.
 */
namespace Connection.Model
{
    public class clsSpeCodes
    {
        private Connection.Controller.clsDataBase cDatabase;
        private Connection.Controller.clsLogo cLogo;
        private string strSorgu = "";

        public clsSpeCodes(Connection.Controller.clsDataBase newDataBase, Connection.Controller.clsLogo newLogo)
        {
            cDatabase = newDataBase;
            cLogo = newLogo;
        }
    }
}
