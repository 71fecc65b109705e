/*
 * Keeps one current Sender, starting as a new one, which SetSender replaces outright, null
 * included.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Services;

namespace PriraVik.Desktop.Client.Services
{
    public class CurrentSenderService : ICurrentSender
	{
		Sender _sender;
		public CurrentSenderService()
		{
			_sender = new Sender();
		}

		public Sender CurrentSender
		{
			get
			{
				return _sender;
			}
		}

		public void SetSender(Sender s)
		{
			_sender = s;
		}
	}
}
