/*
 * Lists throttling error codes, implicitly numbered 0 through 3 in declaration order.
 */
namespace Zalvofen.RenreTro.Analytics.ActivitiesImpl.Throttling
{
    internal enum ThrottlingErrorCodes
    {
        OX2000,
        OX2001,
        OX2002,
        OX2003,
    }
}
