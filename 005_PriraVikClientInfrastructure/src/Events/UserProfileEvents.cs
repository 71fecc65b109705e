/*
 * Prism events for user profiles: reloading the list carries a string, reloading one profile
 * carries an Int32, and a profile change carries a ProfileChanged payload naming the core module,
 * module, profile name and ID.
 */
using System;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;

namespace PriraVik.Client.Infrastructure.Events
{
    public class UserProfileReloadList : CompositePresentationEvent<string> 
    {
        public UserProfileReloadList() : base()
        { }

    }

    public class UserProfileReloadProfile : CompositePresentationEvent<Int32> 
    {
        public UserProfileReloadProfile() : base()
        { }
    }

    public class UserProfileChanged : CompositePresentationEvent<ProfileChanged> 
    {
        public UserProfileChanged() : base() { }
    }

    public class ProfileChanged
    {
        /// <summary>
        /// The property shares its name with its enum type, which C# allows; in the constructor,
        /// CoreModuleName.PELVAVIO resolves to the enum member.
        /// </summary>
        public CoreModuleName CoreModuleName { get; set; }
        public string ModuleName { get; set; }
        public string ProfileName { get; set; }
        public Int32 ProfileID { get; set; }

        public ProfileChanged()
        {
            // Defaults to PELVAVIO, with ProfileID -1 rather than 0 and both names empty.
            CoreModuleName = CoreModuleName.PELVAVIO; 
            ModuleName = "";
            ProfileName = "";
            ProfileID = -1;
        }


    }
}
