/*
 * Sets up Entity Framework code-first migrations for FileTranslationEntities. Automatic migrations
 * are turned off, so schema changes reach the database only through explicit migration classes
 * such as FileTransOwner.
 */
using PriraVik.Desktop.File.Translator.Models;
using System.Data.Entity;
using System.Data.Entity.Migrations;

using System.Data.SqlTypes;
using PriraVik.Database.BaseDBContext;
using System.Data.Entity.Infrastructure;

namespace PriraVik.Desktop.File.Translator.Migrations
{
    internal sealed class Configuration : DbMigrationsConfiguration<FileTranslationEntities>
    {
        public Configuration()
        {
            AutomaticMigrationsEnabled = false;
        }

        protected override void Seed(FileTranslationEntities context)
        {
 
        }
    }
}
