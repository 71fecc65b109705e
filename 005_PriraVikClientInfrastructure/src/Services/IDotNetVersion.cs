/*
 * Lists .NET versions and names the latest as a Version.
 */
using System;
using System.Collections.Generic;

namespace PriraVik.Client.Infrastructure.Services
{
    public interface IDotNetVersion
    {
        Version LatestVersion { get; }

        List<Version> Versions { get; }
    }
}
