/*
 * Declares an empty internal class extending clsLKBase, with no members.
 */
namespace Connection.Model
{
    class clsLKColumn : clsLKBase
    {
    }
}
