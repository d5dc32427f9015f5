/*
 * Three attachment importance levels, numbered Low 0 to High 2 in declared order.
 */
namespace SELVETRO.Common.EntityObjects.Notifier
{
    public enum AttachmentImportance
    {
        Low,
        Medium,
        High
    }
}
