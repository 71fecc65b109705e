using System;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Data.SQLProvider.Entities;
using Xunit;

namespace PriraVik.Tests.Data
{
    /// <summary>
    /// 006's user profile context built from the saved database connection settings.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class UserProfileEntitiesTests
    {
        [Fact]
        public void SavedSettingsNamingAnUnknownProviderFailWithTheProviderError()
        {
            var before = new DatabaseConnection();
            before.Load();
            var saved = new DatabaseConnection();
            saved.GetSettingItem(DatabaseConnection.Key_Provider).Value = "No.Such.Provider";
            saved.Save();
            try
            {
                var error = Assert.Throws<InvalidOperationException>(() => new UserProfileEntities());

                Assert.IsAssignableFrom<ArgumentException>(error.InnerException);
            }
            finally
            {
                before.Save();
            }
        }
    }
}
