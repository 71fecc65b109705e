using System;
using System.Collections.Generic;
using System.IO;
using PriraVik.Client.Infrastructure;
using Unity;

namespace PriraVik.Shipping.Data.SQLProvider
{
    /// <summary>
    /// This workstation's open ship index: the database part, handed out once per block by the
    /// OpenShipIndexItems table (OpenShipIndexProvider.Get), and a counter in two parts inside the
    /// block. It is kept in OpenShipIndex.ini in the settings folder, and saved on each Increment,
    /// so no index is given twice.
    /// </summary>
    public class OpenShipIndexes : PriraVik.BusinessObjects.Shipping.IOpenShipIndex
    {
        /// <summary>Highest value of each counter part; a block holds (MaxPart + 1)² indexes.</summary>
        public const int MaxPart = 999;

        /// <summary>Indexes left in a block when NewIndexNeededSoon starts to say so.</summary>
        public const int WarningLeft = 50;

        private const string FileName = "OpenShipIndex.ini";

        private int _index1;
        private int _index2;
        private string _path = "";

        public int DatabaseID { get; private set; }

        /// <summary>The current index, e.g. "12-003-045"; empty while no database part is set.</summary>
        public string OpenShipIndex
        {
            get { return DatabaseID > 0 ? DatabaseID + "-" + _index1.ToString("000") + "-" + _index2.ToString("000") : ""; }
        }

        /// <summary>
        /// Moves to the next index and saves it; false, with nothing changed, when the block is
        /// used up or no database part is set.
        /// </summary>
        public bool Increment()
        {
            if (DatabaseID <= 0 || NewIndexNeeded())
                return false;
            if (_index2 < MaxPart)
                _index2++;
            else
            {
                _index1++;
                _index2 = 0;
            }
            Save(_path);
            return true;
        }

        public void Save(string path = "")
        {
            _path = path ?? "";
            File.WriteAllLines(FilePath(_path), new[]
            {
                "DatabaseID=" + DatabaseID,
                "Index1=" + _index1,
                "Index2=" + _index2
            });
        }

        /// <summary>
        /// Reads the saved index. With no saved index and a container, a new database part is
        /// taken from the registered open ship index provider.
        /// </summary>
        public void Load(string path = "", IUnityContainer container = null)
        {
            _path = path ?? "";
            if (!PreviouslyCreated(_path))
            {
                if (container != null)
                    Reset(container.Resolve<PriraVik.BusinessObjects.Shipping.DataProviders.IOpenShipIndex>().Get());
                return;
            }
            Dictionary<string, int> values = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            foreach (string line in File.ReadAllLines(FilePath(_path)))
            {
                string[] parts = line.Split('=');
                int value;
                if (parts.Length == 2 && int.TryParse(parts[1].Trim(), out value))
                    values[parts[0].Trim()] = value;
            }
            int database, index1, index2;
            values.TryGetValue("DatabaseID", out database);
            values.TryGetValue("Index1", out index1);
            values.TryGetValue("Index2", out index2);
            Set(database, index1, index2);
        }

        /// <summary>Starts a new block with the database part i.</summary>
        public void Reset(int i)
        {
            Set(i, 0, 0);
        }

        public bool PreviouslyCreated(string path = "")
        {
            return File.Exists(FilePath(path));
        }

        public bool NewIndexNeededSoon()
        {
            return DatabaseID <= 0 || Left() <= WarningLeft;
        }

        public bool NewIndexNeeded()
        {
            return DatabaseID <= 0 || Left() <= 0;
        }

        public void Set(int database, int index1, int index2)
        {
            DatabaseID = database;
            _index1 = index1;
            _index2 = index2;
        }

        private int Left()
        {
            return (MaxPart - _index1) * (MaxPart + 1) + (MaxPart - _index2);
        }

        private static string FilePath(string path)
        {
            string folder = string.IsNullOrEmpty(path) ? Paths.SettingsPath : path;
            return Path.Combine(folder, FileName);
        }
    }
}
