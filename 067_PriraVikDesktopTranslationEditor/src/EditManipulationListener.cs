using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.Desktop.TranslationEditor.GUI.ViewModels;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Desktop.TranslationEditor.GUI
{
    /// <summary>
    /// Component which listens for the event to edit a translation.
    /// </summary>
    public class EditManipulationListener : IEditManipulationListener
    {
        #region Fields

        /// <summary>
        /// The event aggregator
        /// </summary>
        private IEventAggregator _EventAggregator;

        /// <summary>
        /// The _Container
        /// </summary>
        private IUnityContainer _Container;

        /// <summary>
        /// The _Logger
        /// </summary>
        private ILogger _Logger;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="EditManipulationListener"/> class.
        /// </summary>
        /// <param name="eventaggregator">The eventaggregator.</param>
        public EditManipulationListener(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger)
        {
            // Stores the dependencies before any subscription, since a handler may run as soon as
            // it is subscribed and uses the container and aggregator.
            _Container = container;
            _EventAggregator = eventaggregator;
            _Logger = logger;
            // Each subscription uses Prism's default weak reference, so this listener only keeps
            // receiving events while something holds it; the module registers it as a container
            // singleton for that reason.
            _EventAggregator.GetEvent<EditDataTranslationEvent>().Subscribe(EditTranslation);
            _EventAggregator.GetEvent<EditDataConcatenationEvent>().Subscribe(EditConcatenation);
            _EventAggregator.GetEvent<EditDefaultValueEvent>().Subscribe(EditDefaultValue);

            _EventAggregator.GetEvent<EditLogicStatement>().Subscribe(EditLogic);
            _EventAggregator.GetEvent<EditAutoIncrementEvent>().Subscribe(EditAuto);
        }
        #region GUI Subscribe Methods
        /// <summary>
        /// Edit an autoincrement field
        /// </summary>
        /// <param name="p"></param>
        private void EditAuto(EditAutoIncrementPayload p)
        {

            // A null payload is ignored, so no popup opens for it.
            if (p != null)
            {
                // A fresh view model is resolved for each request, as the type is not registered
                // with a lifetime manager here.
                var vm = _Container.Resolve<AutoIncrementFieldViewModel>();
                vm.Payload = p;
                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);

            }
        }
        /// <summary>
        /// Edit a logic statement
        /// </summary>
        /// <param name="p"></param>
        private void EditLogic(EditLogicStatementPayload p)
        {
            // A null payload is ignored, so no popup opens for it.
            if (p != null)
            {
                var vm = _Container.Resolve<LogicStatementsPopupViewModel>();
                // Load the view model
                vm.Columns = p.Columns;
                vm.ExportField = p.ExportField;
                vm.ExportFieldLength = p.ExportFieldLength;
                vm.ExportFieldName = p.ExportFieldName;
                vm.MappingType = p.MappingType;
                // When no object fields are supplied for an import, one string field is built per
                // column name, with the name used as both description and path.
                if (p.ObjectFields == null && p.MappingType == ImportExport.Import)
                {
                    // Columns are assumed non-null on this path; a null Columns would throw in the
                    // loop below.
                    var l = new List<Field>();
                    foreach (var h in p.Columns)
                    {
                        var j = new Field();
                        j.Description = h;
                        j.FieldPath = h;
                        j.FieldType = typeof(string);
                        l.Add(j);
                    }
                    // Fields are sorted by description so the popup lists them alphabetically,
                    // e.g. columns "Zip", "City" become "City", "Zip".
                    vm.ObjectFields = l
                        .OrderBy(k => k.Description)
                        .ToList();
                }
                else if (p.ObjectFields == null && p.MappingType == ImportExport.Export)
                {
                    var l = new List<Field>();
                    // Without sample data the field list stays empty rather than null.
                    if (p.SampleData != null)
                    {
                        foreach (DataColumn h in p.SampleData.Columns)
                        {
                            var j = new Field();
                            j.Description = h.ColumnName;
                            j.FieldPath = h.ColumnName;
                            j.FieldType = h.DataType;
                            l.Add(j);
                        }
                    }

                    vm.ObjectFields = l
                        .OrderBy(k => k.Description)
                        .ToList();
                }
                else
                {
                    // Supplied object fields are used as they are, unsorted; this also covers any
                    // mapping type other than import or export.
                    vm.ObjectFields = p.ObjectFields;
                }
                vm.DisplayDefaultsOnly = p.DisplayDefaultOnly;
                vm.SampleData = p.SampleData;
                vm.UniqueID = p.UniqueID;
                vm.OutputFieldType = p.OutputType;
                // The logic statement is set after the fields, sample data and output type, which
                // it may depend on.
                vm.SetLogicStatement(p.LogicStatement);
                // Open the popup window and allow the vm to do the work (Inject Vm)
                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);

                // Set the unique id last as it kicks off another process therefore
                // need to have everything else set already.
                vm.UniqueID = p.UniqueID;
            }
        }

        /// <summary>
        /// Edits the default value.
        /// </summary>
        /// <param name="p">The p.</param>
        private void EditDefaultValue(EditDefaultValuePayload p)
        {
            // A null payload is ignored, so no popup opens for it.
            if (p != null)
            {
                var vm = _Container.Resolve<DefaultValuePopupViewModel>();
                // Load the view model
                vm.UniqueID = p.ID;
                vm.ObjectType = p.ObjectType;
                // The object type is assigned before the value, which the view model may interpret
                // by that type.
                vm.SetValue(p.Value);
                // Open the popup window and allow the vm to do the work (Inject Vm)
                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
            }
        }

        /// <summary>
        /// Edits the concatenation.
        /// </summary>
        /// <param name="p">The p.</param>
        private void EditConcatenation(EditDataConcatenationPayload p)
        {
            // Unlike the other handlers this one has no null check, so a null payload throws on
            // the first member access.
            var vm = _Container.Resolve<ConcatenationPopupViewModel>();
            // Load the view model
            vm.UniqueGUID = p.TranslationID;
            vm.Columns = p.Columns;
            vm.Data = p.SampleData;
            vm.Translation = p.Translation;
            vm.ExportField = p.ExportField;
            // Export fields are passed only for export mappings; for imports the Export flag and
            // field list keep their defaults.
            if (p.MappingType == ImportExport.Export)
            {
                vm.Export = true;
                vm.ExportFields = p.ObjectFields;
            }
            vm.OutputFieldLength = p.ExportFieldLength;
            vm.OutputFieldName = p.ExportFieldName;
            // Mappings are applied last, after columns, data and export settings, which they may
            // rely on.
            vm.SetMappings(p.Mappings);
            // Open the popup window and allow the vm to do the work (Inject Vm)
            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
        }


        /// <summary>
        /// Edits the translation.
        /// </summary>
        /// <param name="p">The p.</param>
        private void EditTranslation(EditDataTranslationPayload p)
        {
            // There is no null check here, so a null payload throws on the first member access.
            var vm = _Container.Resolve<ManipulationMappingPopupViewModel>();
            // Load the view model
            vm.AddAndOpenEditText = p.AutoEditEnumMapping;
            vm.ObjectType = p.ObjectType;
            vm.Translation = p.Translation;
            vm.ManipulationID = p.TranslationID;
            vm.SampleData = p.SampleData;
            // Makes the edit and save controls visible, as this popup is opened to edit an
            // existing translation.
            vm.EditSaveVisible = true;
            // Open the popup window and allow the vm to do the work (Inject Vm)
            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
        }
        #endregion

    }
}
