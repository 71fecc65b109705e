/*
 * Exposes the last online update time as a read-only DateTime.
 */
using PriraVik.Desktop.ModuleManager.Models;
using System;

namespace PriraVik.Desktop.ModuleManager.Services
{
    public interface ILastOnlineUpdateTime
    {
        DateTime LastOnlineUpdateDate { get; }

    }
}
