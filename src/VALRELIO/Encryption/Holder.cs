/*
 * Declares an empty type whose namespace locates the embedded public-key resource.
 */
namespace VALRELIO.Encryption
{
    internal class Holder
    {
    }
}
