using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Resources;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.DataHelper;
using PriraVik.Languages.Resources;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.ViewModel;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Enums;

//don't remove this namespace.
namespace PELVAVIO.Shipping.BusinessObjects.LinkCSharpActions.Example_Test_Scripts
{
    // DO NOT CHANGE THE CLASS NAME; it is important that this class remain `LinkTestMethods`.  This class name is used by the reflection 
    // and will cause improper execution of all of the scripts if this class name is modified.  Other methods however may be modified.
    //Each region should be one script that can be tagged to an event.  Copy and paste each region in order to tag the same
    //script to multiple event or to execute something after an event has fired.
    class LinkTestMethods
    {
        private void BeforeEDI(EDIUploadParameters ediParameters, bool proceedProcessing)
        {


            proceedProcessing = false;
            // BeginInvoke queues the display on the UI thread and returns at once. The table is
            // therefore built when the dispatcher runs, from the parameters as they are at that
            // moment.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        //Create my data table
                        DataTable table = ObjectToDataTable.ObjectToTable(ediParameters);
                        DisplayDataTable(table, "EDI Parameters");
                    }), null);
        }

        private void BeforeClose(CloseRequest closeRequest, bool proceedProcessing)
        {


            proceedProcessing = false;
            // The table is built later on the UI thread, so it shows the close request as it is
            // when the dispatcher runs.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        //Create my data table
                        DataTable table = ObjectToDataTable.ObjectToTable(closeRequest);
                        DisplayDataTable(table, "Before Close Request");
                    }), null);
        }

        private void BeforeUpdateAddress(Address address, PELVAVIOAddressTypes addressType, bool proceedProcessing)
        {
            // Only delivery addresses take this branch. Every other address type has its company
            // name overwritten.
            if (addressType == PELVAVIOAddressTypes.Delivery)
                proceedProcessing = false;
            else
                address.CompanyName = "Kitten Lover";
        }

        private void AfterUpdateAddress(PELVAVIOAddressItem address, PELVAVIOAddressTypes addressType)
        {

            // The notification shows only the address type's name, not any of the address data.
            UpdateNotificationArea(addressType.ToString());
        }

        private void BeforeAddArticle(PELVAVIOArticle article, bool proceedProcessing)
        {
            proceedProcessing = false;
            // Queued on the UI thread, so the table reflects the article at the time the
            // dispatcher runs.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        //Create my data table
                        DataTable table = ObjectToDataTable.ObjectToTable(article);
                        DisplayDataTable(table, "Add Article on Screen");
                    }), null);

        }

        private void AfterAddArticle(PELVAVIOArticle article)
        {
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        //Create my data table
                        DataTable table = ObjectToDataTable.ObjectToTable(article);
                        DisplayDataTable(table, "Add Article on Screen");
                    }), null);

        }

        private void AfterClose(CloseReply closeReply)
        {

            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        //Create my data table
                        DataTable table = ObjectToDataTable.ObjectToTable(closeReply);
                        DisplayDataTable(table, "After Close Reply");
                    }), null);
        }



        private void BeforeShipmentDelete(ShipmentWriteBackInformation shipment, bool proceedProcessing)
        {

            proceedProcessing = false;
            // ServiceDescription is read immediately, so the shipment must not be null here.
            UpdateNotificationArea("before delete: " + shipment.ServiceDescription);
        }

        private void BeforeAddressBookUpdated(PELVAVIOAddressItem addressBookItem, bool proceedProcessing, PELVAVIOAddressTypes addressType)
        {


            //prove it works by changing the data intercepted before the system receives it (for example changing the addres book name).
            addressBookItem.Address.Company = "Swedish Fish";
            addressBookItem.Address.Contact = "Mr. Sweeedy";

            UpdateNotificationArea("before edit address: " + addressBookItem.ID + " : " + addressType.ToString());

            proceedProcessing = false;
        }

        private void AfterAddressBookUpdated(PELVAVIOAddressItem addressBookItem, PELVAVIOAddressTypes addressType)
        {


            //prove it works bby changing the addres book name.
            addressBookItem.Address.Company = "Swedish Fish";
            addressBookItem.Address.Contact = "Mr. Sweeedy";

            UpdateNotificationArea("after edit address: " + addressBookItem.ID + " : " + addressType.ToString());
        }

        private void AfterSaveTemplate(Shipment shipment, string templateName, int templateID)
        {

            // The receiver names are changed after the save, so they affect only this shipment
            // object and not what was saved.
            shipment.Receiver.CompanyName = "Swedish Fish";
            shipment.Receiver.ContactName = "Mr. Sweeedy";


            UpdateNotificationArea("after save template: " + templateName + " : " + templateID);
        }

        private void BeforeSaveTemplate(Shipment shipment, string templateName, bool proceedProcessing, int templateID)
        {


            //prove it works by changing the data intercepted before the system receives it (for example changing the addres book name).
            shipment.Receiver.CompanyName = "Swedish Fish";
            shipment.Receiver.ContactName = "Mr. Sweeedy";
            proceedProcessing = false;

            UpdateNotificationArea("before save template: " + templateName + " ");
        }

        private void BeforeTemplateToScreen(Shipment shipment, bool proceedProcessing, string templateName, int? templateID)
        {
            {

                shipment.Receiver.CompanyName = "Swedish Fish";
                shipment.Receiver.ContactName = "Mr. Sweeedy";

                // templateID.Value throws when the ID has no value, so this expects the template
                // to have one.
                UpdateNotificationArea("before edit template: " + templateName + " : " + templateID.Value);
                proceedProcessing = false;
            }
        }

        private void AfterTemplateToScreen(Shipment shipment, bool proceedProcessing, string templateName, int? templateID)
        {
            // The message text reads "before edit template" even though this is the after hook.
            // templateID must have a value here.
            UpdateNotificationArea("before edit template: " + templateName + " : " + templateID.Value);
        }

        private void BeforeShipShipment(Shipment shipment, bool proceedProcessing, List<string> packageIDsToPrint)
        {

            shipment.Receiver.ContactName = "Swedish Fish";
            shipment.Receiver.CompanyName = "Kitten Loves Fish";
            proceedProcessing = false;

            // packageIDsToPrint must not be null, because its Count is read.
            UpdateNotificationArea("before ship shipment - printing this many:" + packageIDsToPrint.Count);
        }

        private void AfterShipShipment(Shipment shipment, List<string> packageIDsToPrint, ShipmentReply shipmentReply)
        {
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        //Create my data table
                        DataTable table = ObjectToDataTable.ObjectToTable(shipmentReply);
                        DisplayDataTable(table, "Shipment Reply");
                    }), null);
        }

        private void AfterShipmentDelete(ShipmentWriteBackInformation shipment)
        {


            UpdateNotificationArea("after delete: " + shipment.ServiceDescription);
        }

        private void BeforePrintSome(Shipment shipment, List<string> packageIDsToPrint, bool proceedProcessing)
        {

            shipment.Receiver.ContactName = "Mr. Brit";
            // This method and BeforePrintAll write the same receiver values and the same message
            // text.
            shipment.Receiver.CompanyName = "PELVAVIO cost me 12 percent";
            UpdateNotificationArea("BeforePrintSome: " + packageIDsToPrint.Count);
        }

        private void BeforePrintDocument(Shipment shipment, PrintDocument printDocument)
        {

            // A null shipment or one without a consignment number is reported but not returned
            // from. The next check guards against null on its own.
            if (shipment == null || string.IsNullOrEmpty(shipment.ConsignmentNumber))
                UpdateNotificationArea("Print from history or NULL shipment object");

            if (shipment != null && shipment.Packages != null && shipment.Packages.Count > 0)
            {
                // Only the first package's reference decides the redirect. When there are no
                // packages, the printer is left unchanged and no message is shown.
                if (shipment.Packages[0].Reference == "PrinterRedirect")
                {
                    printDocument.PrinterName = "Kitten's Crappy Printer";
                }
                else
                {
                    UpdateNotificationArea("Do not update printer...");
                }
            }
        }

        private void BeforePrintAll(Shipment shipment, List<string> packageIDsToPrint, bool proceedProcessing)
        {

            shipment.Receiver.ContactName = "Mr. Brit";
            shipment.Receiver.CompanyName = "PELVAVIO cost me 12 percent";
            UpdateNotificationArea("BeforePrintSome: " + packageIDsToPrint.Count);
        }

        private void BeforeAddPackage(Package package, bool proceedProcessing)
        {

            package.Dimensions = new Dimension() { Height = 15, Length = 15, Width = 15 };
            UpdateNotificationArea("Before Add Package");
            proceedProcessing = false;
        }

        private void BeforeBatchItem(Shipment shipment, bool proceedProcessing)
        {

            // This removes all packages from the shipment before the batch item is processed.
            shipment.Packages.Clear();
            proceedProcessing = false;
        }

        private void AfterBatchItem(ShipmentReply reply)
        {
            // This assumes reply is non-null, because its ConsignmentNumber is read.
            UpdateNotificationArea("C# Your consignment number is: " + reply.ConsignmentNumber);
        }

        private void BeforeSaveShipment(Shipment shipment, bool proceedProcessing)
        {

            // The save goes ahead with an empty package list unless the host stops it.
            shipment.Packages.Clear();
            proceedProcessing = false;
            UpdateNotificationArea("Before save shipment");
        }

        private void AfterSaveShipment(Shipment shipment)
        {
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        //Create my data table
                        DataTable table = ObjectToDataTable.ObjectToTable(shipment);
                        DisplayDataTable(table, "Shipment");
                    }), null);
        }

        private void AfterAddPackage(Package package)
        {

            UpdateNotificationArea("After Add Package: ");
        }

        private void BeforeEditShipment(Shipment shipment, bool proceedProcessing)
        {

            // The package added below has a fixed weight of 75 and dimensions of 12 × 18 × 70.
            int weight = 75;
            shipment.Reference = "My Edit Kitten Food";
            shipment.GoodDescription = "it will blow up";
            // A package is appended on each call, so calling it again adds another package.
            shipment.Packages.Add(new Package()
            {
                Dimensions = new Dimension() { Height = 12, Length = 18, Width = 70 },
                Weight = weight,
                Reference = "Kitten Food Package"
            });
            proceedProcessing = false;
            UpdateNotificationArea("before send to screen");


        }

        private void BeforeSendShipmentToScreen(Shipment shipment, bool proceedProcessing)
        {
            int weight = 75;
            shipment.Reference = "Kitten Food";
            // A package is appended on every send, so repeated sends add more packages.
            shipment.Packages.Add(new Package()
            {
                Dimensions = new Dimension() { Height = 12, Length = 18, Width = 70 },
                Weight = weight,
                Reference = "Kitten Food Package"
            });
            proceedProcessing = false;
            UpdateNotificationArea("before send to screen");


        }

        private void BeforeValidation(Shipment shipment, bool proceedProcessing)
        {


            shipment.Reference = "Kitten Food";

            proceedProcessing = false;
            UpdateNotificationArea("before validation response");


        }

        private void AfterValidation(Shipment shipment, ValidationResponse results)
        {
            // All existing validation messages are replaced with a single error.
            results.Messages.Clear();
            results.Messages.Add(new PELVAVIOMessage("kittens are cute", MessageType.Error));

            UpdateNotificationArea("after validation response");
        }

        private void BeforeEDILine(Shipment shipment, bool proceedProcessing)
        {


            shipment.Reference = "Kitten Food";

            proceedProcessing = false;

        }

        private void AfterEDILineItem(Shipment shipment, string ediLine)
        {



            // ediLine is a value parameter, so this assignment is seen only inside this method.
            ediLine = "i changed the EDI line";
        }

        private void AfterEDI(EDIUploadParameters ediParameters, DropProviderSetting ediStatus)
        {
            // Both tables are published in order within the same UI-thread callback.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                   {
                       //Create my data table
                       DataTable table = ObjectToDataTable.ObjectToTable(ediParameters);
                       DisplayDataTable(table, "EDI Parameters");

                       table = ObjectToDataTable.ObjectToTable(ediStatus);
                       DisplayDataTable(table, "EDI Status");
                   }), null);
        }



        #region Public Properties

        /// <summary>
        /// Gets/Sets the Unity container
        /// </summary>
        public IUnityContainer Container { get; set; }
        public ILogger Logger { get; set; }
        public IUserSecurityPermissions SecurityRegistry { get; set; }
        public IEventAggregator EventAggregator { get; set; }

        #endregion
        #region Private Methods

        /// <summary>
        /// Creates an object if an type is found - intended to be used for manipulation of CSInfoObjs
        /// </summary>
        /// <param name="name">Type to create</param>
        /// <returns>Instance of the object if successful</returns>
        private object GetContainerObject(string name)
        {

            // The type is looked up by name and then resolved through Unity, so Unity decides how
            // the instance is created. An unknown name throws before Resolve is reached.
            Type objectType = PriraVik.Client.Infrastructure.GetTypes.ReturnType(name);
            if (objectType == null)
                throw new Exception(name + " could not be found in the AppDomain");

            object returnObject = Container.Resolve(objectType);
            if (returnObject == null)
                throw new Exception("Error resolving object: " + name);
            return returnObject;

        }

        /// <summary>
        /// Publishes a Display Data Table event which will bring the table to the front, allowing the user to view it.
        /// </summary>
        /// <param name="table">A DataTable object to send to the UI</param>
        /// <param name="tableName">Table Name</param>
        private void DisplayDataTable(DataTable table, string tableName)
        {
            // EventAggregator must be set before this is called, or it throws.
            this.EventAggregator.GetEvent<DisplayDataTableEvent>().Publish(new DisplayDataTablePayload()
            {
                Table = table,
                TableName = tableName
            });
        }

        /// <summary>
        /// Sets the proceed value so that the event will not complete its processing.
        /// </summary>
        /// <param name="Values">Link Dictionary of values</param>
        /// <param name="proceedStatus">True, value will complete -  False, value will NOT continue running.</param>
        private void SetProceed(Dictionary<string, object> Values, bool proceedStatus)
        {
            // A null dictionary is ignored. The "Proceed" value is only overwritten, never added,
            // so a dictionary without that key is left unchanged.
            if (Values != null)
            {

                try
                {
                    if (Values.ContainsKey("Proceed"))
                    {
                        Values["Proceed"] = proceedStatus;
                    }

                }
                catch { }
            }
        }

        /// <summary>
        ///  This will attempt to take the name/identifier of a constant and return its value; 
        /// </summary>
        /// <param name="name">The identifier of a value</param>
        /// <returns>Value of the constant</returns>
        private string GetConstant(string name)
        {
            try
            {
                // This always returns the same text, so the catch block below is never reached.
                return "not implmeneted";
            }
            catch (Exception gc)
            {
                //inform the user and return something benign
                IApplicationCommands AppCommands = Container.Resolve<IApplicationCommands>();
                AppCommands.NotificationAreaMessage("Error finding constant `" + name + "`:  " + gc.Message);

                return "[Error Finding Constant `" + name + "`]";

            }
        }

        /// <summary>
        /// Returns an instance of a requested ViewModel if it is currently open. 
        /// </summary>
        /// <param name="viewModelTypeName">ViewModel object to get</param>
        /// <returns>Instance of the ViewModel if successful</returns>
        private object GetViewModel(string viewModelTypeName)
        {
            IApplicationCommands AppCommands = Container.Resolve<IApplicationCommands>();

            System.Type vmType = PriraVik.Client.Infrastructure.GetTypes.ReturnType(viewModelTypeName);
            // The active view model is fetched before the type check. An unknown type still throws
            // the type error first.
            IViewModel viewModel = AppCommands.GetActiveViewModel(viewModelTypeName);
            if (vmType == null)
                throw new Exception("Unable to find type `" + viewModelTypeName + "` loaded in the Toolbox framework");
            if (viewModel == null)
                throw new Exception("ViewModel `" + viewModelTypeName + "` could not be found or is not open at this time.");
            return viewModel;
        }

        /// <summary>
        /// Provides an object reference to what is stored in the link dictionary and of the system.
        /// </summary>
        /// <param name="Values">Value dictionary</param>
        /// <param name="path">Object name OR C# type (value key value pair)</param>
        /// <param name="subPath">Sub path of an object.  Use an empty string, if of the type (but should use this instead) </param>
        /// <param name="TypeName">This is the C# type name.  This should only be used when an object is not found in the dictionary - and its only purpose is to find the first item in a list with the specified type so that a developer can then change/modify its properties. </param>
        /// <returns>An instance of a requested object.</returns>
        private object GetObject(ref Dictionary<string, object> Values, string path, string subPath, string TypeName)
        {



            try
            {
                // First throws when the path key is absent. That is caught, and the code falls
                // through to creating a new instance of TypeName.
                object EntryToCopy = Values.First(k => k.Key == path).Value;
                if (subPath == null || subPath.Trim() == "")
                    return EntryToCopy;

                // Only public instance properties are found by their exact name. A missing
                // property throws and leads to the same fallback.
                System.Reflection.PropertyInfo pi = EntryToCopy.GetType().GetProperty(subPath);
                if (pi != null)
                {
                    return pi.GetValue(EntryToCopy, null);
                }
                else
                    throw new Exception("Could not find child object `" + subPath + "` in parent object.");


            }
            catch (Exception ex1)
            {
                //Log & attempt to create the object if a type
                LogError("Error creating or finding type: " + ex1.Message);

            }

            try
            {
                // For a string type, the text "error" is returned instead of an instance.
                if (TypeName == "System.String")
                    return "error";

                System.Type subtype = PriraVik.Client.Infrastructure.GetTypes.ReturnType(TypeName);
                // This needs a parameterless constructor. If there is none, or the type is not
                // found, the error is logged and null is returned.
                return Activator.CreateInstance(subtype);
            }
            catch (Exception ex1)
            {
                //Log & attempt to create the object if a type
                LogError("Error creating or finding type: " + ex1.Message);

            }
            return null;
        }

        private static string NewLine
        {
            get
            {
                return System.Environment.NewLine;
            }
        }

        private void DisplayType(object o)
        {
            string msg = "";
            msg = "Type: " + o.GetType().FullName + Environment.NewLine;

            msg += "Location: " + o.GetType().Assembly.Location + Environment.NewLine;

            DisplayMessage(msg);
        }

        /// <summary>
        /// Gets the newest path of the shipping integration file
        /// </summary>
        private static string ShippingIntegration
        {
            get
            {
                string path = Paths.ModulePath + @"\Shipping\";

                if (System.IO.Directory.Exists(path))
                {

                    string retval = path;



                    // The 1900 baseline means any real subdirectory wins. With no subdirectories,
                    // the Shipping folder itself is searched for the dll.
                    DateTime newestDirectory = new DateTime(1900, 1, 1);
                    foreach (string directory in System.IO.Directory.GetDirectories(path))
                    {
                        DateTime createDate = System.IO.Directory.GetCreationTime(directory);
                        // The strictly newest creation time wins, and on a tie the first directory
                        // listed is kept. An empty string means the dll was not found.
                        if (createDate > newestDirectory)
                        {
                            newestDirectory = createDate;
                            retval = directory;
                        }

                    }
                    string file = retval + @"\PriraVik.Shipping.Integration.dll";
                    if (System.IO.File.Exists(file))
                        return file;
                    else
                        return "";
                }
                else
                    return "";
            }
        }

        /// <summary>
        /// Logs an error, but does not notify the user
        /// </summary>
        /// <param name="message">Message to log</param>
        private void LogError(string message)
        {
            // Messages are dropped silently when there is no logger or logging is disabled.
            if (Logger != null && Logger.LoggingEnabled())
            {
                Logger.Log(message, "Link Script Actions", Priority.Highest, 0, TraceEventType.Error);
            }
        }
        /// <summary>
        /// Logs an informational message, but does not notify the user
        /// </summary>
        /// <param name="message">Message to log</param>
        private void LogMessage(string message)
        {
            if (Logger != null && Logger.LoggingEnabled())
            {
                Logger.Log(message, "Link Script Actions", Priority.Highest, 0, TraceEventType.Information);
            }
        }

        /// <summary>
        /// Sends an event to the UI to set the focus of the fieldID supplied.
        /// </summary>
        /// <param name="fieldID">Name of the UI control to focus on.</param>
        private void SetFocus(string fieldID)
        {
            this.EventAggregator.GetEvent<IntegrationSetFocus>().Publish(fieldID);
        }

        /// <summary>
        /// Sends an event to the UI to set the value of the fieldID supplied to the value supplied in the value.
        /// </summary>
        /// <param name="fieldID">Name of the UI control (or Data Binding path name) of the control on the screen.</param>
        /// <param name="value">Value to set it to.</param>
        private void SetFieldValue(string fieldID, string value)
        {
            this.EventAggregator.GetEvent<IntegrationSetControlValue>().Publish(new SetFieldValueEventArgs() { FieldName = fieldID, FieldValue = value });
        }

        /// <summary>
        /// Sends an event to the UI to publish an object to the given module screen
        /// </summary>
        /// <param name="moduleName">Name of the receiving module.</param>
        /// <param name="screenName">Name of the receiving screen.</param>
        /// <param name="objectToPublish">Object to send.</param>
        private void PublishObject(string moduleName, string screenName, object objectToPublish)
        {
            PublishObjectPayload po = new PublishObjectPayload();
            po.ModuleName = moduleName;
            po.ModuleScreen = screenName;
            po.ObjectToSend = objectToPublish;
            this.EventAggregator.GetEvent<PublishObjectEvent>().Publish(po);
        }

        /// <summary>
        /// Using the publish / subscribe pattern of inter-module communication, this method will display a message
        /// </summary>
        /// <param name="msg">Text to publish to the BroadcastEvent agent of the Unity Core Framework.</param>
        private void DisplayMessage(string msg, string title)
        {
            // Publishing happens on the UI thread, so this may be called from any thread.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                       {
                           var bcm = new PriraVik.Client.Infrastructure.Message()
                           {
                               Title = title,
                               MessageContents = msg
                           };
                           this.EventAggregator.GetEvent<DisplayMessageEvent>().Publish(bcm);
                       }), null);
        }


        /// <summary>
        /// Puts a smaller message around the edges of the shipper or receiver request for the user to see and read at-glance.
        /// </summary>
        /// <param name="message">Message to display to the user.</param>
        private void UpdateNotificationArea(string message)
        {
            // The notification is queued on the UI thread, so callers return before it is shown.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                      {
                          var payload = new NotificationAreaPayload();
                          payload.Text = message;
                          this.EventAggregator.GetEvent<NotificationAreaEvent>().Publish(payload);
                      }), null);
        }

        /// <summary>
        /// Puts a smaller message around the edges of the shipper or receiver request for the user to see and read at-glance.  A more-text area is available for an extended description of the message.
        /// </summary>
        /// <param name="smallMessage">Message to display to the user.</param>
        /// <param name="fullMessage">Extended description of the message.</param>
        private void UpdateNotificationArea(string smallMessage, string fullMessage)
        {

            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                      {
                          var payload = new NotificationAreaPayload()
                          {
                              ReadMoreText = fullMessage,
                              ReadMoreTextTitle = "[More Details]",
                              Text = smallMessage

                          };



                          this.EventAggregator.GetEvent<NotificationAreaEvent>().Publish(payload);
                      }), null);
        }




        private void DisplayMessage(string msg)
        {

            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                var bcm = new PriraVik.Client.Infrastructure.Message()
                {
                    Title = "Integration",
                    MessageContents = msg
                };
                this.EventAggregator.GetEvent<DisplayMessageEvent>().Publish(bcm);
            }), null);
        }

        /// <summary>
        /// Provides an object reference to what is stored in the link dictionary and of the system.
        /// </summary>
        /// <param name="Values">Value dictionary</param>
        /// <param name="path">Object name</param>
        /// <param name="subPath">Sub path of an object.  Use an empty string, if of the type (but should use this instead) </param>
        /// <returns>An instance of a requested object.</returns>
        private T GetObject<T>(ref Dictionary<string, object> Values, string path, string subPath) where T : new()
        {
            // When the lookup fails, a fresh default T is returned instead of null. A cast failure
            // takes this path too.
            T retval = new T();

            try
            {
                object EntryToCopy = Values.First(k => k.Key == path).Value;
                if (subPath == null || subPath.Trim() == "")
                    return (T)EntryToCopy;

                System.Reflection.PropertyInfo pi = EntryToCopy.GetType().GetProperty(subPath);
                if (pi != null)
                {
                    return (T)pi.GetValue(EntryToCopy, null);
                }
                else
                    throw new Exception("Could not find child object `" + subPath + "` in parent object.");


            }
            catch (Exception ex1)
            {
                //Log & attempt to create the object if a type
                LogError("Error creating or finding type: " + ex1.Message);


            }
            return retval;
        }
        private void SetObject(ref Dictionary<string, object> Values, string path, string subPath, string TypeName, object o)
        {
            try
            {
                if (subPath == null || subPath.Trim() == "")
                {
                    // Types must match exactly, so a subclass or a boxed value of a different type
                    // is rejected and the message is shown. A missing key or a null o throws and
                    // is only logged.
                    if (Values[path].GetType() == o.GetType())
                    {
                        Values[path] = o;
                        LogMessage("set property:" + path);
                    }
                    else
                    {
                        DisplayMessage("LinkC# Object Set Error: Error: " + Values[path].GetType().ToString() + " != " + o.GetType().ToString() + " in SetObject");
                        LogError("Error: " + Values[path].GetType().ToString() + " != " + o.GetType().ToString() + " in SetObject");

                    }
                    return;
                }
                //IF SUBPATH NOT EMPTY THEN WE ARE LOOKING FOR A CHIL DOBJECT
                object EntryToCopy = Values.First(k => k.Key == path).Value;



                System.Reflection.PropertyInfo pi = EntryToCopy.GetType().GetProperty(subPath);
                if (pi != null)
                {
                    object oo = pi.GetValue(EntryToCopy, null);

                    // The child is set only when its current value has exactly the same type. A
                    // different type is skipped without a message, and a null current value throws
                    // and is logged.
                    if (oo.GetType() == o.GetType())
                    {
                        pi.SetValue(EntryToCopy, o, null);
                        LogMessage("set property:" + path);
                    }
                    return;
                }
                else
                    throw new Exception("Could not find child object `" + subPath + "` in parent object.");
            }
            catch (Exception ex1)
            {
                //Log & attempt to create the object if a type
                LogError("Error setting or finding type: " + ex1.Message);

            }
            return;
        }
        #endregion
    }
}
