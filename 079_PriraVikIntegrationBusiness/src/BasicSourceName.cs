/*
 * Holds one constant, the name string "SimpleSource" for the basic source.
 */
using System.Xml.Serialization;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.Client.Infrastructure.Services;

namespace PriraVik.Integration.Business
{
    public static class BasicSourceName
    {
        public const string NAME = "SimpleSource";
    }
}
