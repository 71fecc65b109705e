using System.Collections.Generic;

namespace PriraVik.Client.Infrastructure.Security
{
    /// <summary>
    /// A group of the security tree, with its child groups.
    /// </summary>
    public class TreeGroup
    {
        public TreeGroup()
        {
            Name = "";
            Children = new List<TreeGroup>();
        }

        public int? ID { get; set; }
        public int? ParentID { get; set; }
        public string Name { get; set; }
        public List<TreeGroup> Children { get; set; }
    }

    /// <summary>
    /// A directory (external) group mapped to one of the program's groups (roles).
    /// </summary>
    public class ExternalGroupMapping
    {
        public ExternalGroupMapping()
        {
        }

        public ExternalGroupMapping(string externalGroupName, int id, Group group)
        {
            ExternalGroupName = externalGroupName;
            ID = id;
            Group = group;
        }

        /// <summary>
        /// Null for a mapping not yet stored (139 removes it from its list without deleting).
        /// </summary>
        public int? ID { get; set; }
        public string ExternalGroupName { get; set; }
        public Group Group { get; set; }
        public bool IsSelected { get; set; }
    }
}
