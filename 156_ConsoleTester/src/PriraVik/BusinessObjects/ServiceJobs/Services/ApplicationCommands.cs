/*
 * Implements IApplicationCommands for a console run: the window, dialog and notification members
 * only write lines to the console, while the reflection helpers, container lookups, file and
 * folder shell calls and string encoding do real work. CallMethod, GetProperty and SetProperty
 * walk a dot-separated path one segment at a time, reading each intermediate property and
 * recursing on the rest of the path until one segment is left. The view model helpers first ask
 * the Unity container for an IApplicationCommands to find an open view model by type name, then
 * hand it to those path walkers. SetProperty converts string input through GetItemValue when the
 * target property is not a string.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Media;
using System.ComponentModel;
using Unity;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using System.Linq;
using System.Windows.Input;


namespace PriraVik.BusinessObjects.ServiceJobs.Services
{
    public class ApplicationCommands : IApplicationCommands {

        private IEventAggregator _EventAggregator;
        /// <summary>
        /// Used by GetContainerObject and GetViewModel to resolve instances, so it must be set
        /// before either is called.
        /// </summary>
        private IUnityContainer _container;
        private ILogger _Logger;


        /// <summary>
        /// These return fixed full type names, in the same form that GetViewModel,
        /// GetViewModelProperty and CallViewModelMethod look types up by.
        /// </summary>
        public string ViewModelName_Shipping {
            get { return "PriraVik.Desktop.Shipping.ViewModels.ShippingViewModel"; }
        }

        public string ViewModelName_Rating
        {
            get { return "PriraVik.Desktop.Rating.ViewModels.RatingViewModel"; }
        }

        public string ViewModelName_Tracking
        {
            get { return "PriraVik.Desktop.Tracking.ViewModels.TrackingViewModel"; }
        }

        public string ViewModelName_Pickups
        {
            get { return "PriraVik.Desktop.Pickups.ViewModels.PickupViewModel";  }
        }

        public string ViewModelName_AddressChecker
        {
            get { return "PriraVik.Desktop.AddressVerification.ViewModels.AddressCheckerViewModel"; }
        }

        public string ViewModelName_Locator
        {
            get { return "PriraVik.Desktop.Locator.ViewModels.LocatorViewModel"; }
        }
        public string ViewModelName_Shell
        {
            get { return  "PriraVik.Desktop.Client.ViewModels.ShellViewModel"; }
        }

        /// <summary>
        /// Reads the version of the assembly that contains this class at runtime, formatted as
        /// dot-separated parts such as 1.2.0.0.
        /// </summary>
        public string ShellVersionNumber { get {
                return this.GetType().Assembly.GetName().Version.ToString();
            }
}
        public ApplicationCommands(IUnityContainer container, IEventAggregator events, ILogger logger)
        {
            _container = container;
            _EventAggregator = events;
            _Logger = logger;
        }

        /// <summary>
        /// Calls a method by path.
        /// path = .CurrentCommunication.Open.Subscribe(x=>{//do stuff}));
        /// path = hyperlinkbutton.Click("string","string");
        /// </summary>
        public void CallMethod(string path, object value, object[] parameters)
        {
            //Remove initial dot
            if (path.StartsWith("."))
            {
                // A leading dot is accepted, so ".Child.Run()" and "Child.Run()" reach the same
                // target.
                path = path.Substring(1).Trim();
            }

            //Define binding flags to enumerate as many properties in this scope as possible.
            BindingFlags bindingFlagss = BindingFlags.Instance | BindingFlags.Public
                | BindingFlags.NonPublic | BindingFlags.GetProperty;

            //Check for empty value --------------------------------------
            if ((value == null))
            {
                // value is the object the first segment is read from, so a null value stops the
                // walk before any reflection is attempted.
                throw new Exception("property is null");
            }

            //get a list of attribtues from the owning object and filter out any with 
            //an empty string "".  Removed items exposed by ".SomthingValue" 
            string[] pathAttributes = path.Split('.');

            //If we have no attributes then something wrong, throw exception
            if (pathAttributes.Length == 0)
            {
                throw new Exception("Property not found");
            }

            string methodName;

            // A single segment is the method itself: for example, "Child.Save()" reaches this
            // branch as "Save()" after one recursion.
            if (pathAttributes.Length == 1)
            {
                // Both parentheses are stripped, so "Save()" and "Save" name the same method, and
                // any text between them is kept in the name.
                methodName = path.Replace("(", "").Replace(")", "").Trim();
                // The lookup is by name only, with the widened flags, so private instance methods
                // are found as readily as public ones, and the entries of parameters must match
                // the method's signature for Invoke to succeed.
                MethodInfo mi = value.GetType().GetMethod(methodName, bindingFlagss);
                // A null parameter list becomes an empty array, which suits a method that takes no
                // arguments.
                if (parameters == null) parameters = new object[] { };
                if (mi == null) throw new Exception("Unable to find method");
                mi.Invoke(value, parameters);
                return;
            }

            // The first segment is read as a property of value, and the walk recurses on that
            // property's value with the remaining path, so each call uses up exactly one segment.
            object FirstAttribute = value.GetType().GetProperty(pathAttributes[0], bindingFlagss).GetValue(value);
            this.CallMethod(path.Substring(path.IndexOf(".") + 1), FirstAttribute, parameters);
        }

        /// <summary>
        /// These members have no console equivalent, so reading any of them throws
        /// NotSupportedException.
        /// </summary>
        public IDispatcher ToolboxDispatcher
        {
            get { throw new NotSupportedException(); }
        }

        public string ViewModelName_PELVAVIO
        {
            get { throw new NotSupportedException(); }
        }

        public string ViewModelName_NewInstallWizardPriraVik
        {
            get { throw new NotSupportedException(); }
        }

        public string ViewModelName_NewInstallWizardPELVAVIO
        {
            get { throw new NotSupportedException(); }
        }

        public string ViewModelName_ApplicationUpdates
        {
            get { throw new NotSupportedException(); }
        }

        public string ViewModelName_AcceptEULA {
            get { throw new NotSupportedException(); }
        }
       

        /// <summary>
        /// The close methods have no views to act on, so each only writes the same fixed console
        /// line.
        /// </summary>
        public void CloseAllViews() {
            Console.WriteLine("Console App:  Close All Views does not fire");
        }

        public void ClosePopupView(object view) {
            Console.WriteLine("Console App:  Close All Views does not fire");
        }

        public void ClosePopupViews() {
            Console.WriteLine("Console App:  Close All Views does not fire");
        }

        public void CloseView(object view) {
            Console.WriteLine("Console App:  Close All Views does not fire");
        }

        public void CloseView(System.Type viewType) {
            Console.WriteLine("Console App:  Close All Views does not fire");
        }

        public void DisplayMessage(string title, string message) {
            Console.WriteLine(title +":" + message );
        }

        /// <summary>
        /// Both overloads return null, because no view models are open here. If the container
        /// resolves IApplicationCommands to this class, GetViewModel receives this null and throws.
        /// </summary>
        public IViewModel GetActiveViewModel(string name) {
            Console.WriteLine("Cannot get active view model");
            return null;
        }

        public IViewModel GetActiveViewModel(Type viewModelType) {
            Console.WriteLine("Cannot get active view model");
            return null;
        }

        public object GetContainerObject(string name)
        {
            // The name is mapped to a Type through GetTypes.ReturnType, and the container is then
            // asked for an instance. An unmappable name and a null resolution each raise an
            // exception that includes the name.
            Type T = GetTypes.ReturnType(name);
            if(T == null)
            {
                throw new Exception(name + " could not be found in the AppDomain");
            }
            var val = _container.Resolve(T);
            if (val == null)
            {
                 throw new Exception("Error resolving object: " + name);
            }
            return val;
        }

        public void NotificationAreaMessage(string message) {
            Console.WriteLine(message);
        }

        /// <summary>
        /// The popup and view opening methods, and the active view model setters, only report to
        /// the console and change nothing.
        /// </summary>
        public void OpenPopupView(string title, Type viewType) {
            Console.WriteLine("open popup view not supported in console");
        }

        public void OpenPopupView(string title, IViewModel viewModel)
        {
            Console.WriteLine("open popup view not supported in console");
        }

        public void OpenView(string title, Type viewType) {
            Console.WriteLine("open view not supported in console");
        }

        public void SetActiveViewModelProperty(string viewModelName, Dictionary<string, object> Values) {
            Console.WriteLine("set active view model not supported in console");
        }

        /// <summary>
        /// Liberal obfuscated method
        /// Identifies the property or method at the path and environment owning the referece;
        /// </summary>
        public object SetProperty(string path, object value, object owner)
        {
            //Remove initial dot
            if (path.StartsWith("."))
            {
                path = path.Substring(1).Trim();
            }

            //Define binding flags to enumerate as many properties in this scope as possible.
            BindingFlags bindingFlagss = BindingFlags.Instance | BindingFlags.Public
                | BindingFlags.NonPublic | BindingFlags.GetProperty;

            //Check for empty value --------------------------------------
            if ((owner == null))
            {
                throw new Exception("property is null");
            }

            //get a list of attribtues from the owning object and filter out any with 
            //an empty string "".  Removed items exposed by ".SomthingValue" 
            string[] pathAttributes = path.Split('.');

            //If we have no attributes then something wrong, throw exception
            if (pathAttributes.Length == 0)
            {
                throw new Exception("Property not found");
            }


            // Unlike CallMethod, the first segment is checked here, so a missing property raises
            // an exception naming it before anything is read or written.
            PropertyInfo FirstAttribute = owner.GetType().GetProperty(pathAttributes[0], bindingFlagss);

            if (FirstAttribute == null)
            {
                throw new Exception("Property `" + pathAttributes[0] + "` does not exist or is NULL");
            }

            if (pathAttributes.Length == 1)
            {
                // A string assigned to a non-string property goes through GetItemValue: for
                // example, "3" for an int property becomes 3, and "yes" for a bool property
                // becomes true.
                if ((FirstAttribute.PropertyType != typeof(string)) && value != null && value is string)
                {
                    object converted = GetItemValue((string)value, FirstAttribute.PropertyType);
                    // A null conversion leaves the property unchanged rather than assigning null,
                    // so an unmatched enum name with no None member, or text the type converter
                    // rejects, has no effect.
                    if (converted != null) FirstAttribute.SetValue(owner, converted);
                }
                else
                {
                    // Everything else, including null and any value for a string property, is
                    // assigned directly, so the value must already be assignable to the property
                    // type.
                    FirstAttribute.SetValue(owner, value);
                }

                // The result is read back through the getter, so it reflects what the property
                // holds after its setter ran.
                return FirstAttribute.GetValue(owner);
            }

            // Intermediate segments are read, not set: for "Options.Retry", Options is fetched
            // from owner, and Retry is then set on that object by the recursive call.
            object FireOne = FirstAttribute.GetValue(owner);
            return this.SetProperty(path.Substring(path.IndexOf(".") + 1), value, FireOne);


        }
        /// <summary>
        /// Combines GetViewModel and GetProperty, so propertyName may be a dotted path into the
        /// open view model.
        /// </summary>
        public object GetViewModelProperty(string viewModelTypeName, string propertyName)
        {
            object viewModelContext = GetViewModel(viewModelTypeName);
            return GetProperty(propertyName, viewModelContext);
        }
        public object GetViewModel(string viewModelTypeName)
        {
            // The lookup goes through whatever IApplicationCommands the container resolves, which
            // need not be this instance.
            var AppCommands = _container.Resolve<IApplicationCommands>();

            Type viewModelType = GetTypes.ReturnType(viewModelTypeName);
            IViewModel viewModelContext = AppCommands.GetActiveViewModel(viewModelTypeName);

            // The type check comes first, so an unknown type name reports that error even when no
            // view model was found either.
            if (viewModelType == null)
            {
                throw new Exception("Unable to find type `" + viewModelTypeName + "` loaded in the Toolbox framework");
            }

            if (viewModelContext == null)
            {
                throw new Exception("ViewModel `" + viewModelTypeName + "` could not be found or is not open at this time.");
            }

            return viewModelContext; 
        }
        /// <summary>
        /// Liberal obfuscated method, navigates a property
        /// Identifies the property or method at the path and environment owning the referece;
        /// </summary>
        public Object GetProperty(string path, object value) {
            //Remove initial dot
            if (path.StartsWith(".")) {
                path = path.Substring(1).Trim();
            }


            //Define binding flags to enumerate as many properties in this scope as possible.
            BindingFlags bindingFlagss = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

            //Check for empty value --------------------------------------
            if ((value == null)) {
                throw new Exception("property is null");
            }

            //get a list of attribtues from the owning object and filter out any with 
            //an empty string "".  Removed items exposed by ".SomthingValue" 
            string[] pathAttributes = path.Split('.');

            //If we have no attributes then something wrong, throw exception
            if (pathAttributes.Length == 0) {
                throw new Exception("Property not found");
            }

            // Both public and non-public instance properties are visible, but static ones are not,
            // because BindingFlags.Static is absent.
            PropertyInfo FirstAttribute = value.GetType().GetProperty(pathAttributes[0], bindingFlagss);

            //Fancy way to check if property found
            if (FirstAttribute == null) {
                throw new Exception("Property `" + pathAttributes[0] + "` does not exist or is NULL");
            }

            //If it's a property then just get and return it
            if (pathAttributes.Length == 1) {
                return FirstAttribute.GetValue(value);
            }

            //else, get the attribtue and resursively delve in and traverse the object tree
            //until we run out of attribtues.
            object FireOne = FirstAttribute.GetValue(value);
            // Example: GetProperty("Order.Total", vm) reads vm.Order, then recurses with "Total"
            // and returns that object's Total from the single-segment branch.
            return GetProperty(path.Substring(path.IndexOf(".") + 1), FireOne);
        }

        /// <summary>
        /// Converts text to destinationType. Enums and bool follow their own rules, and every other
        /// type uses its TypeDescriptor converter; any exception along the way is caught, and the
        /// result is null.
        /// </summary>
        public object GetItemValue(string value, Type destinationType) {
            //runs a converter or formatted value fixer.
            try {
            if (destinationType.IsEnum) {

                object defaultValue = null;

                // Matching ignores case and surrounding spaces. For an enum with members None and
                // Express, " express " returns Express and "other" returns None, and without a
                // None member the result is null.
                Array EnumArray = Enum.GetValues(destinationType);
                foreach (var EnumValue in EnumArray) {
                    // The loop exits early only on a match, so every member has been checked for
                    // None before the fallback is returned.
                    if (EnumValue.ToString().ToUpper() == "NONE") defaultValue = EnumValue;
                    if (value.ToUpper().Trim() == EnumValue.ToString().ToUpper().Trim()) return EnumValue;
                }
                return defaultValue;
            }

            // String destinations return the input unchanged.
            if (destinationType == typeof(string)) return value;

            //Bool or bool
            if ((destinationType == typeof (bool)) || destinationType == typeof (bool) || destinationType == typeof (bool?)) {
                try {

                    // A null value becomes an empty string and so converts to false.
                    String BoolTest = value != null ? value : "";
                    BoolTest = BoolTest.ToUpper().Trim();

                    // Only TRUE, T, YES, Y and 1 (in any case, trimmed) give true. All other text,
                    // such as "no" or "2", gives false, so this branch never yields null.
                    if (BoolTest == "TRUE" || BoolTest == "T" || BoolTest == "YES" || BoolTest == "Y" || BoolTest == "1") {
                        return true;
                    }
                    else
                    {
                        return false;
                    }

                }
                catch (Exception) {

                    return false;
                }

            }

            //Generic type converter if exists
            {
                // Other types, such as int or DateTime, are parsed by their converter. Text the
                // converter rejects throws, is caught below, and the method returns null.
                TypeConverter Convert = TypeDescriptor.GetConverter(destinationType);
                if (Convert != null) return Convert.ConvertFromString(value);
            }
        } catch (Exception) {
                //unable to convert
            }
            return null;
        }

        /// <summary>
        /// propertyName may be a dotted path, which SetProperty resolves against the open view
        /// model.
        /// </summary>
        public void SetViewModelProperty(string viewModelTypeName, string propertyName, object value)
        {
            IViewModel viewModelContext = GetViewModel(viewModelTypeName) as IViewModel;

            SetProperty(propertyName, value, viewModelContext);
            
        }
        /// <summary>
        /// methodName may be a dotted path ending in the method, such as "Search.Run()". values
        /// defaults to an empty array so that a parameterless method can be invoked without passing
        /// any.
        /// </summary>
        public void CallViewModelMethod(string viewModelTypeName, string methodName, object[] values = null)
        {
            IViewModel viewModelContext = GetViewModel(viewModelTypeName) as IViewModel;
            if(values == null) values = new object[] { };
            CallMethod(methodName, viewModelContext, values);
            
        }

        public void StatusDialogClose()
        {
            Console.WriteLine("Status Dialog Close");
        }

        /// <summary>
        /// Always returns an empty string after writing the title and message.
        /// </summary>
        public string StatusDialogOpen(string message, string title) {
            Console.WriteLine("Status Dialog:   "  + title + ": " + message) ;
            return "";
        }

        public void StatusDialogUpdate(string Message) {
            Console.WriteLine("Status Update: " + Message );
        }

        public void SetActiveViewModelProperty(string viewModelName, string propteryName, object value) {
            Console.WriteLine("set active view model not supported in console");
        
        }

        /// <summary>
        /// These overloads ignore the progress bar flag, font size and colour. They write the
        /// message and, where given, the detail text on separate lines.
        /// </summary>
        public void NotificationAreaMessage(string Message, bool DisplayProgressBar) {
            Console.WriteLine(Message);
        }

        public void NotificationAreaMessage(string Message, string DetailText) {
            Console.WriteLine(Message);
            Console.WriteLine(DetailText);
        }

        public void NotificationAreaMessage(string Message, string DetailText, int FontSize) {
            Console.WriteLine(Message);
            Console.WriteLine(DetailText);
        }

        public void NotificationAreaMessage(string Message, string DetailText, int FontSize, Color color) {
            Console.WriteLine(Message);
            Console.WriteLine(DetailText);
        }

        /// <summary>
        /// A null input is encoded as an empty string. Any exception from the helper is swallowed
        /// and "" is returned, so an empty result can mean either case.
        /// </summary>
        public string EncodeString(string s) {

            try {
                var x = s ?? "";
                return StringEncryptionHelper.CreateEncodedText(x);
            }
            catch (Exception) {
            }
            return "";
        }

        /// <summary>
        /// Unlike EncodeString, null is passed straight to the helper, and any exception likewise
        /// yields "".
        /// </summary>
        public string DecodeString(string s) {

            try {

                return StringEncryptionHelper.DecodeEncodedText(s);
            }
            catch (Exception) {
            }
            return "";
        }

        public void DisplayDataSet(System.Data.DataSet table, string Title) {
            // Writes the number of tables in the set (Tables.Count) with no line break; the title
            // is not shown.
            Console.Write("Data Set has " + table.Tables.Count + " rows");
        }

        public void DisplayDataTable(System.Data.DataTable table, string Title) {
            Console.Write("Data table has " + table.Rows.Count + " rows");
        }

        public void OpenPopupView(string type) {
            Console.WriteLine("Cannot open popup view");
        }
        public String GetTypeFilePath(Type type) {
            // Gives the on-disk location of the assembly that defines the type, so every type from
            // one assembly yields the same path.
            string path = type.Assembly.Location;

            return path;
        }
        public String GetTypeFilePath(string typeName) {
            
            var type = GetTypes.ReturnType(typeName);
            if (type == null) {
                throw new Exception("Type could not be found: " + typeName);
            }
            return GetTypeFilePath(type);
        }
        public String GetTypeFolderPath(Type type) {
            var location = GetTypeFilePath(type);
            // Appends a backslash, so a location ending in Lib.dll gives that folder with a
            // trailing separator, ready for a file name to be concatenated.
            return Path.GetDirectoryName(location) + @"\";
        }
        public String GetTypeFolderPath(string typeName) {
            var location = GetTypeFilePath(typeName);
            return Path.GetDirectoryName(location) + @"\";
        }

        /// <summary>
        /// A path naming an existing file is narrowed to its folder first, and a path that is
        /// neither folder nor file throws. The folder is then opened through the shell with the
        /// open verb.
        /// </summary>
        public void OpenFolder(string folder) {
            if (!Directory.Exists(folder)) {
                //folder is a file, open the folder
                if (File.Exists(folder)) {
                folder = Path.GetDirectoryName(folder);

                    System.Diagnostics.Process.Start(
                        new ProcessStartInfo() {
                                FileName = folder,
                                UseShellExecute = true,
                                Verb = "open"
                            });
                    return;
                }

                throw new Exception("folder not found");
            }

            System.Diagnostics.Process.Start(
                new ProcessStartInfo() {
                        FileName = folder,
                        UseShellExecute = true,
                        Verb = "open"
                    });

        }
        public void OpenFolderSelectFile(string fileName) {
            if (File.Exists(fileName)) {
                // Asks Explorer to open the containing folder with the file selected. The name is
                // quoted so that paths with spaces stay one argument.
                System.Diagnostics.Process.Start("explorer.exe", "/select, \"" + fileName + "\"");
                return;
            }
            throw new Exception("file not found");
        }
        public void OpenFile(string fileName) {
            if (File.Exists(fileName)) {
                // A missing file is rejected with an exception before the name is passed to
                // Process.Start.
                System.Diagnostics.Process.Start(fileName);
                return;
            }
            throw new Exception("file not found");
        }

       
        public void OpenPrinterSettings()
        {
            // Only writes a console line; no settings dialog is shown.
            Console.Write("Log Printer Settings Opened.");            
       
        }
    }
}
