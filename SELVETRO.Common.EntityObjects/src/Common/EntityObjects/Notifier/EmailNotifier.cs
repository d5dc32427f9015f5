/*
 * Declares EmailNotifier, a class with no members, state or behaviour.
 */
namespace SELVETRO.Common.EntityObjects.Notifier
{
    public class EmailNotifier
    {
    }
}
