/*
 * Declares an empty class with no members and no state.
 */
namespace BelviliaCore
{
    public class BelviliaStr
    {
    }
}
