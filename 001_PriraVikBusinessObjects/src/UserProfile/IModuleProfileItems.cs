/*
 * Lets a module hand over its name and its list of ProfileItem entries.
 */
using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.UserProfile
{
    public interface IModuleProfileItems
    {
        List<ProfileItem> ProfileItems { get; }
        String ModuleName { get; }
    }
}
