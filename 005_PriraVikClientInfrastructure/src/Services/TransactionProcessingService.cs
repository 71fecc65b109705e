/*
 * Implements the transaction processing service as a set of events, each raised through a matching
 * public method. Every raise method checks for subscribers first, so raising an event that nobody
 * handles does nothing. Subscribers are called in the order they were added.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Transaction;

namespace PriraVik.Client.Infrastructure.Services
{
	#region Event

	public class TransactionProcessingService : ITransactionProcessingService
	{
		#region Event Fields

		public event TransactionStringSendEvent beforeSendFinalTransaction;

		public void BeforeSendFinalTransaction(TransactionStringEventArgs e)
		{
			// Invoking an event that has no handlers would throw a NullReferenceException, hence
			// the null check.
			if (beforeSendFinalTransaction != null)
				beforeSendFinalTransaction(e);
		}

		public event TransactionStringSendEvent afterSendFinalTransaction;

		public void AfterSendFinalTransaction(TransactionStringEventArgs e)
		{
			if (afterSendFinalTransaction != null)
				afterSendFinalTransaction(e);
		}


		public event TransactionSendEvent beforeTranslationOfObjectToTransaction;

		public void BeforeTranslationOfObjectToTransaction(TransactionSendingEventArgs e)
		{
			if (beforeTranslationOfObjectToTransaction != null)
				beforeTranslationOfObjectToTransaction(e);
		}

		public event TransactionSendEvent afterTranslationOfObjectToTransaction;

		public void AfterTranslationOfObjectToTransaction(TransactionSendingEventArgs e)
		{
			if (afterTranslationOfObjectToTransaction != null)
				afterTranslationOfObjectToTransaction(e);
		}

		/// <summary>
		/// The send pairs use TransactionSendEvent with TransactionSendingEventArgs. The
		/// final-transaction pairs above use the string-based delegate and its own args type.
		/// </summary>
		public event TransactionSendEvent beforeSendTransaction;

		public void BeforeSendTransaction(TransactionSendingEventArgs e)
		{
			if (beforeSendTransaction != null)
				beforeSendTransaction(e);
		}

		public event TransactionSendEvent afterSendTransaction;

		public void AfterSendTransaction(TransactionSendingEventArgs e)
		{
			if (afterSendTransaction != null)
				afterSendTransaction(e);
		}
		public event TransactionSendEvent afterTransactionConvertedToObject;

		public void AfterTransactionConvertedToObject(TransactionSendingEventArgs e)
		{
			if (afterTransactionConvertedToObject != null)
				afterTransactionConvertedToObject(e);
		}

		#endregion Event Fields
	}

	#endregion
}
