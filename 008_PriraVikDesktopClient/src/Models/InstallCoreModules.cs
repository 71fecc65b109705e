/*
 * Downloads the core modules from the configured online repository during startup, unless the
 * module catalog file already exists. The Repository property loads the catalog settings, creates
 * the provider type they name and points it at the default repository. DownloadCoreModules reads
 * that property for the module list, for the label shown on the splash screen and for each
 * install. Afterwards the first-install marker file is removed, and it is written again with the
 * current time only when at least one module installed.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Help;
using PriraVik.Desktop.Client.SPLASH;
using Microsoft.Win32;

namespace PriraVik.Desktop.Client.Models
{
  public static class InstallCoreModules
  {
    /// <summary>
    /// Each read reloads the settings and creates a new provider instance, so every use below works
    /// with a fresh object.
    /// </summary>
    static IWebRepository Repository
    {
      get
      {
        //
        //  Any time we look at the ModuleCatalogSettings, we make sure
        //  it is a current version.
        var newCatelogSettings = new ModuleCatalogSettings();
        try
        {
          newCatelogSettings.Load(SettingsImplementationLevel.Any, "");
        }
        catch (Exception generalException)
        {
          // A settings file that fails to load is deleted so the second Load can start over; if
          // that load also fails, its exception reaches the caller.
          tryDelete(Paths.OnlineCatalogProviderSettings);
          newCatelogSettings.Load(SettingsImplementationLevel.Any, "");
        }

        var type = GetTypes.ReturnType(newCatelogSettings.ProviderFullAssemblyName);
        var iWebRepository = (IWebRepository)Activator.CreateInstance(type);
        iWebRepository.SetRepositorySettings(newCatelogSettings.DefaultRepository);
        return iWebRepository;
      }
    }

    private static void tryDelete(string file)
    {
      try
      {
        if (File.Exists(file))
        {
          File.Delete(file);
        }
      }
      catch (Exception)
      {
      }
    }

    public static void DownloadCoreModules(ISplashApplication si)
    {
      //
      //  If the Module Catalog exists, then we do
      //  not have to bother downloading
      if (File.Exists(Paths.ModuleCatalogPath))
      {
        si.UpdateSplashMessage("Core Modules Are Downloaded");
        return;
      }

      var installedAtLeastOne = false;
      var coreModules = Repository.GetCoreModules();
      foreach (var module in coreModules)
      {
        String moduleMessage = "";
        try
        {
          // Turns the repository address into a short release label for the splash text; an
          // address that matches none of the three prefixes is shown unchanged.
          moduleMessage = Repository.RepositoryURL;
          moduleMessage = moduleMessage.Replace("https://test.modules.example/toolbox/", "Beta");
          moduleMessage = moduleMessage.Replace("https://test.modules.example/preview/", "Alpha");
          moduleMessage = moduleMessage.Replace("https://modules.example/toolbox/", "Production");
        }
        catch (Exception showMsgExc)
        {
        }

        si.UpdateSplashMessage("Downloading: " + module.ModuleName + Environment.NewLine + "From: " + moduleMessage);
        try
        {
          // First throws when no version equals LatestVersionNumber; that, like any install
          // failure, is caught and leaves the flag unchanged for this module.
          InstallModule2.DownloadInstallPackageGroup(module, module.Versions.First(k => k.Version == module.LatestVersionNumber), Repository, true);
          installedAtLeastOne = true;
        }
        catch (Exception ModuleInstallException)
        {
        }
      }

      //
      //  If we were unable to install at least on core module, we will attempt again
      //  when the system is launched.
      try
      {
        // The marker is cleared before the write below, so after this method it exists only when
        // this run installed something.
        if (File.Exists(Paths.FirstInstall))
          File.Delete(Paths.FirstInstall);
      }
      catch (Exception clearForInstallAttemptsException)
      {
      }

      try
      {
        if (installedAtLeastOne)
        {
          File.WriteAllText(Paths.FirstInstall, DateTime.Now.ToString());
          FileIOSecurity.AdjustReadWriteFile(Paths.FirstInstall);
        }
      }
      catch (Exception firstLaunchWriteException)
      {

      }
    }
  }
}
