/*
 * Declares an empty base class; clsLKBaseTable and clsLKColumn derive from it.
 */
namespace Connection.Model
{
    public class clsLKBase
    {
    }
}
