/*
 * Which party's account is printed: sender, receiver, both or none.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects.Print
{
    [Serializable]
		public enum PrintedAccountType
		{
			None,
			Sender,
			Receiver,
			Both
		}
}
