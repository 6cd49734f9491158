/*
 * Declares an empty class extending clsLKBase; clsCAPIWHOUSE inherits from it.
 */
namespace Connection.Model
{
    public class clsLKBaseTable : clsLKBase
    {
    }
}
