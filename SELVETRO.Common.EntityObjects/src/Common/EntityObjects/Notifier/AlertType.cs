/*
 * Two alert kinds, with Schedule as 0 and Trigger as 1 in declared order.
 */
namespace SELVETRO.Common.EntityObjects.Notifier
{
    public enum AlertType
    {
        Schedule,
        Trigger
    }
}
