/*
 * Holds four throttling error codes as enum members, implicitly numbered zero through three.
 */
namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.Throttling
{
    internal enum ThrottlingErrorCodes
    {
        OX2000,
        OX2001,
        OX2002,
        OX2003
    }
}
