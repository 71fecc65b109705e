/*
 * Drives up to two scale providers for this machine, one for weight and one for dimensions, and
 * merges their readings into one result. Three aggregator events steer it: login completion runs a
 * migration check and then loads settings, a settings-saved event reloads them, and the exit event
 * stops and disposes both providers. Each reload first tears down the running providers. It then
 * resolves new ones from the container by the type names in the machine-level settings, and starts
 * them. Read returns the combined reading, and Test reloads settings and formats one reading as a
 * text report.
 */
using System;
using System.Linq;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Scale.BusinessObjects.Services;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Desktop.Scale.Events;
using PriraVik.Desktop.Scale.Models;
using IScale = PriraVik.Scale.BusinessObjects.Services.IScale;

namespace PriraVik.Desktop.Scale.Services
{
    /// <summary>
    /// Inside this class the name IScale means the provider interface from the alias, not the
    /// infrastructure interface implemented here.
    /// </summary>
    public class MasterScale : PriraVik.Client.Infrastructure.Services.IScale, IScaleTest
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        /// <summary>
        /// Stays null until the first reload; Read treats a null value as disabled.
        /// </summary>
        MasterScaleSettings _Settings;
        DateTime? _lastLoad;

        /// <summary>
        /// Each slot is null when it is not configured, when its type name does not resolve, or
        /// after KillCurrentScale.
        /// </summary>
        private IScale _Scale;
        private IScale _DimScale;

        public MasterScale(IEventAggregator eventAggregator,IUnityContainer container,
            ILogger logger)
        {
            _EventAggregator = eventAggregator;
            _Container = container;
            _Logger = logger;
            _Scale = null;

            // The settings popup publishes ScaleSettingsSavedEvent after every save command, so
            // each save restarts the providers here; the string payload is ignored.
            _EventAggregator.GetEvent<Events.ScaleSettingsSavedEvent>().Subscribe(ReloadSettings);
            _EventAggregator.GetEvent<ExitApplicationNotification>().Subscribe(ToolboxClose);
            _EventAggregator.GetEvent<AuthenticationCompletedAndDatabasesLoaded>().Subscribe(StartScale);
        }

        /// <summary>
        /// The migration check runs to completion before ReloadSettings, so settings are loaded
        /// only after it returns.
        /// </summary>
        private void StartScale(string s)
        {
            var migration = new ScaleMigration(_EventAggregator, _Container, _Logger);
            migration.CheckMigration("");

            ReloadSettings();
        }

        private void ToolboxClose(string s)
        {
            KillCurrentScale();
        }

        /// <summary>
        /// Reloads settings and takes one reading. It then builds lines naming the provider types,
        /// followed by either the error or the dimensions and weight, then any AdditionalData
        /// pairs. Any exception is caught and its message becomes the whole result. Example: a
        /// weight of 5.2 prints as "Weight: 5.20" followed by the Units value.
        /// </summary>
        public string Test()
        {
            try
            {
                ReloadSettings();
                string results = "";
                var scaleResults = Read();
                if (_Scale != null)
                {
                    results += "Scale Provider: " + _Scale.GetType().ToString() + System.Environment.NewLine;
                }
                if (_DimScale != null)
                {
                    results += "Dim Scale Provider: " + _DimScale.GetType().ToString() + System.Environment.NewLine;
                }

                if (scaleResults.Error)
                {
                    results += "Scale Error: " + scaleResults.Message + System.Environment.NewLine;
                }
                else
                {
                    if (scaleResults.DimensionsRead)
                    {
                        results += "Dims: " + scaleResults.Dimensions.ToString() + System.Environment.NewLine;
                    }

                    if (scaleResults.Weight.HasValue)
                    {
                        results += "Weight: " + scaleResults.Weight.Value.ToString("0.00") + " " + scaleResults.Units.ToString() + System.Environment.NewLine;
                    }
                }

                // AdditionalData is listed even after an error; it holds at least ScaleName
                // whenever a provider was read.
                if (scaleResults.AdditionalData.Count > 0)
                {
                    results += "Additional Data" + System.Environment.NewLine;
                    foreach (var item in scaleResults.AdditionalData)
                    {
                        results += item.Key + ":" + item.Value.ToString() + System.Environment.NewLine;
                    }
                }
                return results;
            }
            catch(Exception e)
            {
                return e.Message;
            }
        }

        /// <summary>
        /// Stops before disposing each provider and nulls the field, so Read and a later kill see
        /// it as gone; the two slots are handled independently.
        /// </summary>
        private void KillCurrentScale()
        {
            if (_Scale != null)
            {
                _Scale.StopScale();
                _Scale.Dispose();
                _Scale = null;
            }

            if(_DimScale != null)
            {
                _DimScale.StopScale();
                _DimScale.Dispose();
                _DimScale = null;
            }
        }

        /// <summary>
        /// The optional parameter lets this method serve as the ScaleSettingsSavedEvent handler and
        /// also be called directly.
        /// </summary>
        private void ReloadSettings(string s = "")
        {
            if (_lastLoad.HasValue)
            {
                if (DateTime.Now.Subtract(_lastLoad.Value) < new TimeSpan(0,0,1))
                {
                    return;
                }
            }
            // Old providers are stopped and disposed before new ones are created, so a reload does
            // not leave an old provider running beside its replacement.
            KillCurrentScale();
            var implLevel = SettingsImplementationLevel.Enterprise;
            var location = System.Environment.MachineName;
            implLevel = SettingsImplementationLevel.Machine;
            location = System.Environment.MachineName;
            // Settings are read at machine level, keyed by this computer's name, which is the same
            // level and key the popup saves under.
            _Settings = _Container.Resolve<MasterScaleSettings>();
            if (_Settings != null)
            {
                _Settings.Load(implLevel, location);
                if (_Settings.Enabled &&
                    !String.IsNullOrEmpty(_Settings.ScaleType))
                {
                    // The stored type name becomes a Type resolved through the container. If no
                    // type comes back, the slot stays null, and for the weight slot Read then
                    // reports the scale as disabled.
                    var scaleType = GetTypes.ReturnType(_Settings.ScaleType);
                    if (scaleType != null)
                    {
                        _Scale = (IScale)_Container.Resolve(scaleType);
                        _Scale.StartScale();
                    }
                    
                }
                // The dimension provider needs only Enabled and its own type name to start, but
                // Read consults it only when the weight provider is also running.
                if(_Settings.Enabled && !String.IsNullOrEmpty(_Settings.DimScaleType))
                {
                    var scaleType = GetTypes.ReturnType(_Settings.DimScaleType);
                    if (scaleType != null)
                    {
                        _DimScale = (IScale)_Container.Resolve(scaleType);
                        _DimScale.StartScale();
                    }
                }
                _EventAggregator.GetEvent<SettingsSaved>().Publish("MASTER SCALE");
            }

        }

        /// <summary>
        /// Reads the weight provider and tags the result with its name; with no dimension provider
        /// that result is returned as is. Otherwise the dimension reading becomes the result, gains
        /// any weight-reading AdditionalData keys it lacks, and takes the weight fields when it
        /// read no weight. Example: the weight scale gives 5.20 with no error and the dimension
        /// scale gives dims with WeightRead false. The result then carries the dims and 5.20. If
        /// the dimension scale read a weight itself, its own weight is kept.
        /// </summary>
        public ScaleResults Read()
        {
            if(_Settings != null && _Settings.Enabled && _Scale != null)
            {
                ScaleResults scaleResults = _Scale.Read();
                scaleResults.AdditionalData.Add("ScaleName", _Scale.ScaleName);
                if (_DimScale == null)
                {
                    return scaleResults;
                }
                
                ScaleResults savedWeightResults = scaleResults;

                ScaleResults dimWeightResults = _DimScale.Read();
                dimWeightResults.AdditionalData.Add("DimScaleName", _DimScale.ScaleName);
                scaleResults = dimWeightResults;

                // Keys already in the dimension reading win; ScaleName and DimScaleName end up
                // side by side.
                foreach (var item in savedWeightResults.AdditionalData)
                {
                    if (!scaleResults.AdditionalData.Keys.Contains(item.Key))
                    {
                        scaleResults.AdditionalData.Add(item.Key, item.Value);
                    }
                }

                if (!dimWeightResults.WeightRead)
                {
                    // WeightRead and any error follow the weighing device's own reading.
                    scaleResults.WeightRead = savedWeightResults.WeightRead;
                    // An error already in the dimension reading keeps its own message; the weight
                    // error is copied only when none exists.
                    if (savedWeightResults.Error && !scaleResults.Error)
                    {
                        scaleResults.Error = true;
                        scaleResults.Message = savedWeightResults.Message;
                    }
                    scaleResults.Weight = savedWeightResults.Weight;
                    scaleResults.Units = savedWeightResults.Units;
                }
                return scaleResults;
            }
            else
            {
                // Returned when settings are not loaded, Enabled is false, or no weight provider
                // is running.
                return new ScaleResults() { Error = true, Message = "Scale disabled at this time."};
            }
        }
    }
}
