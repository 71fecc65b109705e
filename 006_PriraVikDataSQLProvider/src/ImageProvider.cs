/*
 * Stores and reads image records (name, path, type string, optional owning user or group), giving
 * each operation its own ImageEntities context, and publishes adds, updates and deletes as
 * DatabaseUpdateEvent messages. Connection settings are read once at construction, and each
 * operation builds a fresh connection from them. Insert, Update and Delete(int) capture errors
 * inside the context and rethrow them after it is disposed. Ownership uses three disjoint scopes
 * shared by the list queries and the bulk delete: user rows have GroupID null, group rows have
 * UserID null, and global rows have both null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.BusinessObjects;
using PriraVik.Database.BaseDBContext;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using System.Data;
using System.Data.Common;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Events;
using Microsoft.Practices.Prism.Events;
namespace PriraVik.Data.SQLProvider
{
    public class ImageProvider : IImportableProvider, IImageProvider
    {
        private string _connectionString;
        private string _provider;
        private bool _Import;
        private ILogger _logger;
        private IEventAggregator _eventaggregator;
        /// <summary>
        /// Reads the user-level settings only once. Every later Connection is built from the cached
        /// string and provider name, so this instance does not see changes made to the settings
        /// afterwards.
        /// </summary>
        public ImageProvider(ILogger logger, IEventAggregator eventaggregator)
        {

            DatabaseConnection c = new DatabaseConnection();
            c.Load(SettingsImplementationLevel.User);
            _eventaggregator = eventaggregator;
            _connectionString = c.ConnectionString;
            _provider = c.Provider;
            _logger = logger;
        }
        /// <summary>
        /// Publishes through the WPF dispatcher with BeginInvoke, so subscribers run later on the
        /// UI thread and the caller does not wait. An Image entity is converted without user or
        /// group, so those fields are null in the payload. Any exception is swallowed, including
        /// one caused by a missing Application.Current.
        /// </summary>
        void FireDatabaseEvent(object item, DatabaseAction action)
        {
            try
            {
                if (_eventaggregator == null) return;
                // While _Import is set, no change events are published. Import sets it only for
                // the duration of its own insert and clears it afterwards.
                if (_Import) return;
                DatabaseUpdatePayload payload = new DatabaseUpdatePayload();
                payload.Action = action;
                payload.DatabaseName = "IMAGES";
                payload.Item = item;
                if (item is Image)
                {
                    payload.Item = this.FormatItem(item as Image);
                }
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    _eventaggregator.GetEvent<DatabaseUpdateEvent>().Publish(payload);
                })
                    , null);
            }
            catch(Exception ex)
            {
                //don't let this code break anything.
            }
        }
        /// <summary>
        /// Returns a new, unopened connection on each read, and each operation passes it to its own
        /// ImageEntities context.
        /// </summary>
        public DbConnection Connection
        {
            get
            {
                DbProviderFactory _fact = DbProviderFactories.GetFactory(_provider);
                DbConnection c = _fact.CreateConnection();
                c.ConnectionString = _connectionString;
                return c;
            }
        }

        /// <summary>
        /// False when no logger was supplied, which makes LogItem do nothing.
        /// </summary>
        bool loggingEnabled
        {
            get
            {
                if (this._logger == null) return false;
                return this._logger.LoggingEnabled();
            }
        }

        /// <summary>
        /// Returns every problem found as newline-terminated messages, or an empty string when the
        /// item is valid. Null Name and Path are first replaced by empty strings on the caller's
        /// object, so the later Trim and Length calls cannot throw. Example: Name "  ", Path null
        /// and ImageType None give three messages (type, path, name).
        /// </summary>
        string ValidateFieldLength(ref ImageItem i)
        {
            string err = "";
            if (i.Path == null) i.Path = "";
            if (i.Name == null) i.Name = "";
            if (i.ImageType == ImageTypes.None) err += "Image type was not specified.\n";

            if (i.Path == null || i.Path.Trim() == "")
                err += "Image path cannot be empty.\n";
            if (i.Name == null || i.Name.Trim() == "")
                err += "Image Name cannot be empty.\n";
            if (i.Name.Length > 255)
                err += "Image Name cannot be more than 50 characters\n";
            if (i.Path.Length > 700)
                err += "Image Path cannot be more than 700 characters\n";
            return err;
        }

        /// <summary>
        /// Validates the item, rejects a name that is already used, adds the row and returns its
        /// ID. The ID is read after SaveChanges has run. A validation failure is logged as a
        /// warning (id 3) and thrown before any connection is made.
        /// </summary>
        public int Insert(ImageItem com, int? user, int? group)
        {
            Exception ex = null;
            int? id= null;
            string errors = ValidateFieldLength(ref com);

            if (errors.Length > 0)
            {
                string message = "Image is not populated correctly\n" + errors;
                LogItem(message, Priority.Low, TraceEventType.Warning, 3);
                throw new Exception(message);
            }
            using (ImageEntities _Images = new ImageEntities(Connection))
            {
                try
                {
                    // The name must be unique across all images, whatever their owner. This
                    // duplicate error is not logged and is thrown only after the context is
                    // disposed.
                    if (_Images.Images.Count(k => k.Name == com.Name) > 0)
                    {
                        string mex = "An item with the name `" + com.Name + "` already exists in the database.  Please resubmit with a different Name.";
                        ex = new Exception(mex);
                    }
                    else
                    {
                        Image i = new Image();
                        // The type is stored as its enum name, and FormatItem parses it back.
                        i.ImageType = com.ImageType.ToString();
                        i.Name = com.Name;
                        i.Path = com.Path;
                        // A missing user or group leaves that column null. With neither set the
                        // image is global.
                        if (user.HasValue) i.UserID = user.Value;
                        if (group.HasValue) i.GroupID = group.Value;
                        _Images.Images.Add(i);
                        _Images.SaveChanges();
                        LogItem("Images `" + i.ID.ToString() + "` Added.");
                        id = i.ID;
                        FireDatabaseEvent(i, DatabaseAction.Add);
                    }
                }
                catch (Exception e)
                {
                    // Save failures are wrapped with the inner message appended and logged as
                    // errors (id 2). The wrapped exception is thrown after the using block, so the
                    // context is disposed first.
                    ex = new Exception("Error adding image." + e.Message.ToString(), e);
                    LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (ex != null) throw ex;
            // Reached only when no exception was captured, so id has been set.
            return id.Value;
        }

        /// <summary>
        /// Removes the row with the given ID. An unknown ID changes nothing and raises no error.
        /// Each removal is logged and its Delete event is queued before SaveChanges runs.
        /// </summary>
        public void Delete(int id)
        {
            Exception ex = null;
            using (ImageEntities _Images = new ImageEntities(Connection))
            {
                try
                {
                    
                    foreach (Image i in _Images.Images.Where(k => k.ID == id))
                    {
                        _Images.Images.Remove(i);
                        LogItem("Image item `" + i.ID.ToString() + "` deleted.");
                        FireDatabaseEvent(i, DatabaseAction.Delete);
                    }
                    _Images.SaveChanges();
                }
                catch (Exception e)
                {
                    ex = new Exception("Error deleting image: " + e.Message.ToString(), e);
                    LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (ex != null) throw ex;
        }

        /// <summary>
        /// The defaults give an informational entry with event id 1. This provider uses id 2 for
        /// errors and id 3 for validation warnings.
        /// </summary>
        void LogItem(string message, Priority p = Priority.Low, TraceEventType e = TraceEventType.Information, int id = 1)
        {
            if (this.loggingEnabled)
            {
                _logger.Log(message, "SQL Data Provider", p, id, e);
            }
        }

        /// <summary>
        /// Collects the IDs for each requested scope, then deletes them one at a time through
        /// Delete(int) after this context is disposed, so each row gets its own context, log entry
        /// and event. A failure on one ID is swallowed and the rest still run. Rows with both
        /// UserID and GroupID set match no scope. Example: User=4, Group=null, Global=true removes
        /// user 4's private images and all global images.
        /// </summary>
        public void Delete(int? User, int? Group, bool Global)
        {
            List<int> _idstodelete = new List<int>();
            using (ImageEntities _ImageDB = new ImageEntities(Connection))
            {

                if (User != null)
                {
                    IQueryable<int> ids = _ImageDB.Images.Where(a => a.UserID == User && a.GroupID == null).Select(a => a.ID);
                    if (ids != null)
                    {
                        foreach (int id in ids.ToList())
                        {
                            _idstodelete.Add(id);
                        }
                    }
                }

                if (Group != null)
                {
                    IQueryable<int> ids = _ImageDB.Images.Where(a => a.UserID == null && a.GroupID == Group).Select(a => a.ID);
                    if (ids != null)
                    {
                        foreach (int id in ids.ToList())
                        {
                            _idstodelete.Add(id);
                        }
                    }
                }
                if (Global)
                {
                    IQueryable<int> ids = _ImageDB.Images.Where(a => a.UserID == null && a.GroupID == null).Select(a => a.ID);
                    if (ids != null)
                    {
                        foreach (int id in ids.ToList())
                        {
                            _idstodelete.Add(id);
                        }
                    }
                }
            }
            foreach (int i in _idstodelete)
            {
                try
                {
                    Delete(i);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Builds the union of global images, the user's private images (only when User is zero or
        /// more) and the images of any listed group, adding each ID once, then sorts by Name. The
        /// owner fields in each result depend on its scope: globals carry neither, private items
        /// carry User, and group items carry their GroupID. Example: User=5, Groups=[2],
        /// returnGlobals=true returns rows owned by (null,null), (5,null) and (null,2), but not
        /// (5,2).
        /// </summary>
        public List<ImageItem> Get(int? User, List<int> Groups, bool returnGlobals)
        {
            List<ImageItem> i = new List<ImageItem>();
            using (ImageEntities _Images = new ImageEntities(Connection))
            {
                if (returnGlobals)
                {
                    IQueryable<Image> globals = _Images.Images.Where(a => a.UserID == null && a.GroupID == null);
                    if (globals != null)
                    {
                        foreach (Image item in globals.ToList())
                        {
                            if (i.Count(k => k.DatabaseID == item.ID) < 1)
                            {
                                i.Add(FormatItem(item));
                            }
                        }
                    }
                }
                if (User != null && User.Value > -1)
                {
                    IQueryable<Image> u = _Images.Images.Where(a => a.UserID == User.Value && a.GroupID == null);

                    foreach (Image item in u.ToList())
                    {
                        if (i.Count(k => k.DatabaseID == item.ID) < 1)
                        {
                            i.Add(FormatItem(item, User));
                        }
                    }
                }
                if (Groups != null && Groups.Count > 0)
                {
                    // Groups.Contains is translated into an IN test in the SQL query.
                    IQueryable<Image> g = _Images.Images.Where(a => a.UserID == null && a.GroupID != null && Groups.Contains(a.GroupID.Value));
                    foreach (Image item in g)
                    {
                        if (i.Count(k => k.DatabaseID == item.ID) < 1)
                        {
                            i.Add(FormatItem(item, null, item.GroupID));
                        }
                    }
                }
            }
            // The final order is by Name alone, so items from the three scopes are mixed together.
            List<ImageItem> l = i.OrderBy(k => k.Name).ToList();
            return l;
        }

        /// <summary>
        /// Uses the same scopes and ordering as the unfiltered overload, but keeps only rows whose
        /// stored type string equals the enum name. ImageTypes.None means no filter and hands the
        /// call to that overload.
        /// </summary>
        public List<ImageItem> Get(int? User, List<int> Groups, bool returnGlobals, ImageTypes  imageType)
        {
            if (imageType == ImageTypes.None) return Get(User, Groups, returnGlobals);
            List<ImageItem> i = new List<ImageItem>();
            using (ImageEntities _Images = new ImageEntities(Connection))
            {
                // Computed once outside the queries, so each Where compares the column with a
                // plain string value.
                string imageType1 = imageType.ToString();
                if (returnGlobals)
                {
                    IQueryable<Image> globals = _Images.Images.Where(a => a.UserID == null && a.GroupID == null && a.ImageType == imageType1);
                    if (globals != null)
                    {
                        foreach (Image item in globals.ToList())
                        {
                            if (i.Count(k => k.DatabaseID == item.ID) < 1)
                            {
                                i.Add(FormatItem(item));
                            }
                        }
                    }
                }
                if (User != null && User.Value > -1)
                {
                    IQueryable<Image> u = _Images.Images.Where(a => a.UserID == User.Value && a.GroupID == null && a.ImageType == imageType1);

                    foreach (Image item in u.ToList())
                    {
                        if (i.Count(k => k.DatabaseID == item.ID) < 1)
                        {
                            i.Add(FormatItem(item, User));
                        }
                    }
                }
                if (Groups != null && Groups.Count > 0)
                {
                    IQueryable<Image> g = _Images.Images.Where(a => a.UserID == null && a.GroupID != null && Groups.Contains(a.GroupID.Value) && a.ImageType == imageType1);
                    foreach (Image item in g)
                    {
                        if (i.Count(k => k.DatabaseID == item.ID) < 1)
                        {
                            i.Add(FormatItem(item, null, item.GroupID));
                        }
                    }
                }
            }
            List<ImageItem> l = i.OrderBy(k => k.Name).ToList();
            return l;
        }

        /// <summary>
        /// Throws when no row or more than one row has the ID. Unlike the list queries, the result
        /// carries both owner IDs exactly as they are stored.
        /// </summary>
        public ImageItem Get(int id)
        {
            ImageItem ret = null;
            using (ImageEntities _Images = new ImageEntities(Connection))
            {
                IQueryable<Image> image = _Images.Images.Where(a => a.ID == id);
                List<Image> limage = image.ToList();
                if (limage.Count == 1)
                {
                    ret = FormatItem(limage[0], limage[0].UserID, limage[0].GroupID);
                }
                else
                {
                    throw new Exception("A unique image was not returned from the database.");
                }
            }
            return ret;
        }

        /// <summary>
        /// Overwrites Name, Path and ImageType on the row matching DatabaseID and leaves the owner
        /// columns unchanged. Single throws when no row matches, and that error is wrapped, logged
        /// and rethrown in the same way as a save failure.
        /// </summary>
        public void Update(ImageItem com)
        {
            Exception ex = null;
            string errors = ValidateFieldLength(ref com);

            if (errors.Length > 0)
            {
                string message = "Image is not populated correctly\n" + errors;
                LogItem(message, Priority.Low, TraceEventType.Warning, 3);
                throw new Exception(message);
            }
            using (ImageEntities _Images = new ImageEntities(Connection))
            {
                try
                {
                    Image i = _Images.Images.Single(k => k.ID == com.DatabaseID);
                    i.Name = com.Name;
                    i.Path = com.Path;
                    i.ImageType = com.ImageType.ToString();
                    _Images.SaveChanges();
                    LogItem("Image  `" + i.ID.ToString() + "` Updated.");
                    FireDatabaseEvent(i, DatabaseAction.Update);
                }
                catch (Exception e)
                {
                    ex = new Exception("Error updating image: " + e.Message, e);
                    LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (ex != null) throw ex;
        }
        /// <summary>
        /// Takes the owner IDs from the arguments, not from the entity, so each caller decides
        /// which owner fields appear. A type string that does not parse leaves the enum's zero
        /// value, because TryParse overwrites itype on failure.
        /// </summary>
        private ImageItem FormatItem(Image a, int? user = null,int? group = null)
        {
            if (a == null) return null;
            ImageItem i = new ImageItem();
            i.GroupID = group;
            i.UserID = user;
            i.DatabaseID = a.ID;
            i.Name = a.Name;
            i.Path = a.Path;
            ImageTypes itype = ImageTypes.None;
            Enum.TryParse<ImageTypes>(a.ImageType, out itype);
            i.ImageType = itype;
            return i;
        }

        /// <summary>
        /// Treats negative IDs as absent. With neither user nor group, only global images are
        /// purged. Otherwise the given user and/or group scopes are purged and the globals are
        /// kept. Example: user=-1, group=3 becomes Delete(null, 3, false).
        /// </summary>
        public void PurgeSource(int? user, int? group, object AdditionalDataSourceType)
        {
            if (user.HasValue && user.Value < 0) user = null;
            if (group.HasValue && group.Value < 0) group = null;
            bool global = false;
            if (user == null && group == null) global = true;
            Delete(user, group, global);
        }

        /// <summary>
        /// Accepts only ImageItem; any other type is logged and thrown. The item goes through
        /// Insert, so validation and the duplicate-name check still apply.
        /// </summary>
        public void Import(object a, int? user, int? group)
        {
            if (a == null)
            {
                throw new Exception("cannot null object into the data store");
            }
            if (a is ImageItem)
            {
                ImageItem item = (ImageItem)a;
                // Event suppression lasts only for this call (see FireDatabaseEvent).
                _Import = true;
                try
                {
                    this.Insert(item, user, group);
                }
                finally
                {
                    _Import = false;
                }
                return;
            }
            else
            {
                this.LogItem("cannot import " + a.GetType()?.ToString() + " into a data store made for PriraVik.BusinessObjects.ImageItem", Priority.High, TraceEventType.Error, 2);
                throw new Exception("cannot import " + a.GetType()?.ToString() + " into a data store made for PriraVik.BusinessObjects.ImageItem");
            }
        }
    }
}
