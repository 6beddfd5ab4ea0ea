/*
 * Declares a public class with no members.
 */
namespace ActivationAPI
{
    public class ErrorHandler
    {
    }
}
