using System.Linq;

namespace PriraVik.Desktop.RepositoryBuilder.Views
{
    /// <summary>
    /// All names used in the views should be defined here, and used from this class, so that 
    /// all UI names used in test automation can be found easily.
    /// </summary> 
    public static class Names
    {
        /// <summary>
        /// UI tests locate controls by these exact strings, so any change to a value must be
        /// matched in the tests. Keep the spelling exactly as written.
        /// </summary>
        public const string PackagesFileName = @"RepositoryBuildier_Packages_FileName";
        public const string ExampleName = @"ModuleName_ScreenOrTabName_FieldName"; //Use this as an example of how UI names should be named.




        public const string PackagesName = @"RepositoryBuildier_Packages_Name";
        public const string PackagesTeamSiteFolder = @"RepositoryBuildier_Packages_TeamSiteFolder";
        public const string PackagesPublishDate = @"RepositoryBuildier_Packages_PublishDate";
        public const string PackagesVersion = @"RepositoryBuildier_Packages_Version";
        public const string PackagesPackageID = @"RepositoryBuildier_Packages_PackageID";
        public const string PackagesUpdateID = @"RepositoryBuildier_Packages_UpdateID";



    }
}
