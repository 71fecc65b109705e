/*
 * Lists the kinds of rating batch: simple rate, rate all, transit time, small-package LTL and
 * LANNEVEL import.
 */
using PriraVik.Client.Infrastructure.Utilities;
using System.Resources;

namespace PriraVik.Desktop.Rating.Batches
{
    public enum BatchType
    {
        Rate,
        RateAll,
        TransitTime,
        RateALLSmallPkgLTL,
        RateLANNEVELImport
    }
}
