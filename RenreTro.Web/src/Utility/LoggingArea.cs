/*
 * Enumerates five logging areas: four service bus ones and LiveFeed.
 */
namespace RenreTro.Web.Utility
{
    public enum LoggingArea
    {
        ServiceBusPortal,
        ServiceBusPartner,
        ServiceBusUser,
        ServiceBusSite,
        LiveFeed
    }
}
