/*
 * Edits one logic sub-item of a wizard event by a round trip of event messages. Show publishes an
 * EditLogicStatement request tagged with a fresh GUID. The editor's answer comes back through the
 * SaveLogicStatement subscription made in the constructor, and replies carrying any other GUID are
 * dropped, because each subscribed instance hears every reply. Both Show and the save handler
 * store the sub-item through the sub-item provider and then publish LogicItemSavedEvent with its
 * ID. The _logic field is shared state that Item, DatabaseItem and the save handler all read or
 * replace.
 */
using System;
using System.Collections.Generic;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Logic
{
    public class LogicResolver : PriraVik.Client.Infrastructure.IntegrationWizard.ISubItemControl, PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Logic.ILogicResolver
    {
        private Microsoft.Practices.Prism.Events.IEventAggregator _EventAggregator;
        private global::Unity.IUnityContainer _Container;
        private PriraVik.Client.Infrastructure.Adapters.Logging.ILogger _Logger;
        private PriraVik.Client.Infrastructure.Services.IUserSecurityPermissions _SecurityRegistry;
        private PriraVik.Client.Infrastructure.ISavedScriptsAndTranslationService _scripts;
        private PriraVik.DataHelper.Translation.LogicStatements _logic;

        #region Constructor
        public LogicResolver(Microsoft.Practices.Prism.Events.IEventAggregator eventaggregator,
            global::Unity.IUnityContainer container, PriraVik.Client.Infrastructure.Adapters.Logging.ILogger logger, PriraVik.Client.Infrastructure.Services.IUserSecurityPermissions securityRegistry)
        {
            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;

            // The saved scripts service is resolved once at construction.
            this._scripts = global::Unity.UnityContainerExtensions.Resolve<PriraVik.Client.Infrastructure.ISavedScriptsAndTranslationService>(_Container, new global::Unity.Resolution.ResolverOverride[0]);

            //subscribe to the LogicStatementSaved event which will return the logic back to this class
            _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.SaveLogicStatement>().Subscribe(SaveLogicStatement);

        }
        #endregion

        /// <summary>
        /// will raise the edit logic event and get back the logic for this resolver.
        /// </summary>
        public void Show()
        {
            //check to ensure it is an object rather than an event type (which needs to be handled differently)
            try
            {
                // If resolving the editing event type or reading its ObjectType throws, the string
                // check is skipped and the editor opens anyway.
                PriraVik.Client.Infrastructure.IntegrationWizard.IEditingEventType EditingEventType = global::Unity.UnityContainerExtensions.Resolve<PriraVik.Client.Infrastructure.IntegrationWizard.IEditingEventType>(_Container, new global::Unity.Resolution.ResolverOverride[0]);

                // An event whose object type is string has no object fields to compare. For such
                // an event a Logic Error message is published, and Show returns before creating a
                // GUID or opening the editor.
                if (EditingEventType.ObjectType == typeof(string))
                {
                    string errmsg = "The selected event does not support the use of logical comparisons.";
                    PriraVik.Client.Infrastructure.Message msg = new PriraVik.Client.Infrastructure.Message { Title = "Logic Error", MessageContents = errmsg };
                    _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DisplayMessageEvent>().Publish(msg);
                    return;

                }
            }
            catch (Exception)
            {
                //let just go ahead since object type does not return the right information
            }

            // A new GUID on each Show means only the reply to the latest request is accepted by
            // SaveLogicStatement.
            _guid = System.Guid.NewGuid().ToString();

            //if statements are not configured go ahead and create one.
            if (_logic == null) _logic = new PriraVik.DataHelper.Translation.LogicStatements();

            // The sub-item is stored before editing only when DatabaseID is missing or below 5.
            // For example, null and -1 insert, 3 updates, and 7 skips this step. This step stores
            // the fixed Name, and the save handler later overwrites it with the statement text.
            if (!_DatabaseID.HasValue || _DatabaseID.Value < 5)
            {
                PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders.IIntegrationWizardEventSubItemProvider theEventSubProvider = global::Unity.UnityContainerExtensions.Resolve<PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders.IIntegrationWizardEventSubItemProvider>(_Container, new global::Unity.Resolution.ResolverOverride[0]);

                PriraVik.Client.Infrastructure.IntegrationWizard.WizardEventSubItem WE = DatabaseItem;

                if (DatabaseID.HasValue && DatabaseID.Value > -1)
                {
                    theEventSubProvider.Update(WE);
                }
                else
                {
                    // Insert's return value becomes the ID, so the Value read just below is set.
                    DatabaseID = theEventSubProvider.Insert(WE);
                }

                this._EventAggregator.GetEvent<PriraVik.Client.Infrastructure.IntegrationWizard.LogicItemSavedEvent>().Publish(this.DatabaseID.Value);
            }

            PriraVik.Client.Infrastructure.Events.EditLogicStatementPayload PayloadMessage = new Client.Infrastructure.Events.EditLogicStatementPayload();

            PayloadMessage.ExportField = true;
            PayloadMessage.ExportFieldName = "";
            List<PriraVik.DataHelper.ImportTemplate.Field> fields = new List<PriraVik.DataHelper.ImportTemplate.Field>();
            try
            {
                // get the type into a usable object
                PriraVik.Client.Infrastructure.IntegrationWizard.IEditingEventType EditingEventType = global::Unity.UnityContainerExtensions.Resolve<PriraVik.Client.Infrastructure.IntegrationWizard.IEditingEventType>(_Container, new global::Unity.Resolution.ResolverOverride[0]);
                // GetFields collects the event object's members into fields for the editor. A
                // failure leaves the list empty rather than stopping Show.
                PriraVik.DataHelper.ImportTemplate.ObjectsToFields.GetFields(EditingEventType.ObjectType, "", ref fields, "", true);
            }
            catch (Exception)
            {
                //nothin to do here. we will pass a blank object into PayloadMessage.ObjectFields
            }
            PayloadMessage.ObjectFields = fields;
            PayloadMessage.SampleData = new System.Data.DataTable();
            // The edited statement must produce a boolean, which matches BeforeLogicItem's TRUE
            // check at run time.
            PayloadMessage.OutputType = typeof(bool);
            PayloadMessage.MappingType = Client.Infrastructure.Events.ImportExport.Import;
            PayloadMessage.LogicStatement = new PriraVik.DataHelper.Translation.LogicStatements();

            // Sends the resolver's current statements, so the editor opens with whatever was last
            // saved or assigned.
            if (this.Item != null && this.Item is PriraVik.DataHelper.Translation.LogicStatements)
            {
                PayloadMessage.LogicStatement = (PriraVik.DataHelper.Translation.LogicStatements)this.Item;
            }

            PayloadMessage.UniqueID = _guid;
            this._EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.EditLogicStatement>().Publish(PayloadMessage);
        }

        /// <summary>
        /// if the guid matches the open guid of this logic then save all the settings to update the object
        /// </summary>
        /// <param name="p">the payload-should contain the internal ID and Value back</param>
        private void SaveLogicStatement(PriraVik.Client.Infrastructure.Events.EditLogicStatementPayload p)
        {
            if (p != null)
            {
                // Every LogicResolver subscribes to the same event, so this GUID test keeps an
                // instance from taking another instance's edit.
                if (p.UniqueID == null || p.UniqueID != _guid) return;


                _logic = p.LogicStatement;
                string logicse = "";

                logicse = "";
                foreach (PriraVik.DataHelper.Translation.LogicCombinedStatement s in _logic.Statements)
                {

                    // The display name is one line per combined statement, with "[->" shortened to
                    // "[". For example, text holding "[->Weight" shows as "[Weight".
                    logicse = logicse + s.ToString().Replace("[->","[") + System.Environment.NewLine;
                }

                PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders.IIntegrationWizardEventSubItemProvider theEventSubProvider = global::Unity.UnityContainerExtensions.Resolve<PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders.IIntegrationWizardEventSubItemProvider>(_Container, new global::Unity.Resolution.ResolverOverride[0]);
                PriraVik.Client.Infrastructure.IntegrationWizard.WizardEventSubItem WE = DatabaseItem;
                WE.Name = logicse;

                // A DatabaseID of 0 or above is treated as an existing row and updated. Null or a
                // negative ID inserts, and the new ID is kept.
                if (DatabaseID.HasValue && DatabaseID.Value > -1)
                {
                    theEventSubProvider.Update(WE);
                }
                else
                {
                    DatabaseID = theEventSubProvider.Insert(WE);
                }

                this._EventAggregator.GetEvent<PriraVik.Client.Infrastructure.IntegrationWizard.LogicItemSavedEvent>().Publish(this.DatabaseID.Value);

            }
        }

        /// <summary>
        /// The getter never returns null, because it creates empty statements on first read.
        /// </summary>
        public object Item
        {
            get
            {
                if (_logic == null) _logic = new PriraVik.DataHelper.Translation.LogicStatements();
                return this._logic;
            }
            set
            {
                // A LogicStatements value is adopted as is. Anything else, null included, resets
                // to empty statements and clears DatabaseID, so the next save inserts a new row.
                if (value != null && value is PriraVik.DataHelper.Translation.LogicStatements)
                {
                    this._logic = (PriraVik.DataHelper.Translation.LogicStatements)value;
                }
                else
                {
                    this._DatabaseID = null;
                    _logic = new PriraVik.DataHelper.Translation.LogicStatements();
                }
            }
        }

        private PriraVik.DataHelper.Translation.JoinOperation _JoinType = PriraVik.DataHelper.Translation.JoinOperation.AND;

        public PriraVik.DataHelper.Translation.JoinOperation JoinType
        {
            get { return _JoinType; }
            set { _JoinType = value; }
        }

        /// <summary>
        /// Builds a fresh sub-item snapshot on each read from the current ID, parent event,
        /// statements and join type. -500 is written for an ID that is not set.
        /// </summary>
        private PriraVik.Client.Infrastructure.IntegrationWizard.WizardEventSubItem DatabaseItem
        {
            get
            {
                if (_logic == null) _logic = new PriraVik.DataHelper.Translation.LogicStatements();

                PriraVik.Client.Infrastructure.IntegrationWizard.WizardEventSubItem theSub = new PriraVik.Client.Infrastructure.IntegrationWizard.WizardEventSubItem();
                if (this.DatabaseID.HasValue) theSub.DatabaseID = this.DatabaseID.Value; else theSub.DatabaseID = -500;
                if (this.EventParentID.HasValue) theSub.EventID = this.EventParentID.Value; else theSub.EventID = -500;
                theSub.Item = this._logic;
                theSub.Name = Name;

                // Only AND and OR are mapped, and any other JoinOperation leaves the sub-item's
                // JoinType as this code received it.
                switch (this.JoinType)
                {
                    case PriraVik.DataHelper.Translation.JoinOperation.AND:
                        theSub.JoinType = PriraVik.Client.Infrastructure.IntegrationWizard.SubItemJoinType.And;
                        break;
                    case PriraVik.DataHelper.Translation.JoinOperation.OR:
                        theSub.JoinType = PriraVik.Client.Infrastructure.IntegrationWizard.SubItemJoinType.Or;
                        break;
                }

                theSub.ItemType = Client.Infrastructure.IntegrationWizard.SubItemType.Logic;

                return theSub;
            }
        }

        private int? _DatabaseID;

        public int? DatabaseID
        {
            get { return _DatabaseID; }
            set { _DatabaseID = value; }
        }
        private int? _EventParentID;
        public int? EventParentID
        {
            get { return _EventParentID; }
            set { _EventParentID = value; }
        }

        public Type ItemType
        {
            get { return typeof(List<PriraVik.DataHelper.Translation.LogicItem>); }
        }

        /// <summary>
        /// The getter always returns the fixed text, and assignments are ignored.
        /// </summary>
        public string Name
        {
            get { return "Object Logic Item"; }
            set
            {

            }
        }

        public Client.Infrastructure.IntegrationWizard.SubItemType SubItemType
        {
            get
            {
                return Client.Infrastructure.IntegrationWizard.SubItemType.Logic;
            }
        }

        public string ValidationErrors
        {
            get { return ""; }
        }
        private string _guid = "";
    }
}
