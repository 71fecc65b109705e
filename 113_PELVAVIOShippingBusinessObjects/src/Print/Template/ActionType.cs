/*
 * Template element actions.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects.Print.Template
{
        [Serializable]
        public enum ActionType
        {
                None,
                Add,
                /// <summary>
                /// Remove is set to 3, so value 2 matches no member.
                /// </summary>
                Remove = 3
        }
}
