/*
 * Holds string identifiers for events that integration logic can hook. They cover timers, hot
 * keys, startup, module opening, file and batch processing, lookups, publishing and transaction
 * processing. The strings are identifiers, not display text: changing one gives its event a
 * different identity wherever it is compared.
 */
namespace PriraVik.Desktop.Integration.GUI.Models
{
    public static class EventIDS
    {

        public const string SAVE_OBJECT_FILE_NAME_EVENT = "SaveObjectFileNameEvent_20170712_NZ";
        public const string AFTER_BATCH_PROCESS_COMPLETE = "AfterBatchProcessIsComplete_20161024_0715_nz";
        public const string TIMER_EVENT = "TimerIntervalExpired_20160301";
        public const string HOT_KEY_PRESSED = "HotKeyPressed_20160301";
        public const string TOOLBOX_STARTED = "TOOLBOX_STARTED_EVENT_20170809_NZ";
        public const string MODULE_OPENED = "TOOLBOX_MODULE_OPENED_20170809_NZ";
        public const string FILE_PROCESSED_EVENT = "FileProcessedFromLink_20160816_NZ";
        public const string BATCH_DATA_SET_IS_EMPTY_EVENT = "BatchDataSetIsEmpty_20161018";

        public const string BEFORE_DATA_TABLE_MAPPED_TO_OBJECT = "BeforeDataTableMappedToObject_20170711_NZ";

        public const string FILE_BEFORE_READ_DATA_SET = "LinkFileBeforeReadFileForDataset_20161018";

        public const string AFTER_INTEGRATION_LOAD = "AFTER_INTEGRATION_LOADED_DATA_20150313";
        public const string AFTER_USER_AUTHENTICED = "AFTER_USER_AUTHENTICATION_20150421";
        /// <summary>
        /// A separate key beside the after-authentication event ID, not a second event name.
        /// </summary>
        public const string AFTER_USER_AUTHENTICED_Values = "Authenticated_User_20150421";
        /// <summary>
        /// This pair, and the one after it, couples an event ID with a second key that shares its
        /// suffix: one for the published object, one for the object type.
        /// </summary>
        public const string AFTER_INTEGRATION_Event_ID = "EVENT-483F-84FA-17EE74E9CFB5";
        public const string AFTER_INTEGRATION_EVENT_OBJECT_PUBLISHED = "OBJECT_PUBLISHED-483F-84FA-17EE74E9CFB5";
        public const string AFTER_OBJECT_PUBLISHED_EVENT_ID = "6E76CFFB-A6E9-4618-A040-62BE70E285DE";
        public const string AFTER_OBJECT_PUBLISHED_EVENT_OBJECT_TYPE = "OBJECT_TYPE-4618-A040-62BE70E285DE";
        public const string BEFORE_OBJECT_PUBLISHED_EVENT_ID = "BFRE_OBJ_PUB_20160805_NZ";


        /// <summary>
        /// Lookup-failure event and the follow-up event raised once its message box is closed.
        /// </summary>
        public const string AFTER_INTG_LOOKUP_FAILURE_EVENT_ID = "AfterIntgLkpFail_20150612_0123";
        public const string AFTER_INTG_LOOKUP_FAILURE_MESSAGE_BOX_CLOSED_EVENT_ID = "AfterIntgLkpFailMsg_20150612_0123";


        /// <summary>
        /// Dataset-obtained events kept apart for batch runs and link runs.
        /// </summary>
        public const string AFTER_BATCH_OBTAINED_DATASET = "AfterBtchDataSetFnd_20160805_nz";
        public const string AFTER_LINK_OBTAINED_DATASET = "AfterLinkDataSetFnd_20160805_nz";


        /// <summary>
        /// Batch failure event, followed by the hook raised before a failed item is reprocessed.
        /// </summary>
        public const string AFTER_BATCH_PROCESSED_FAILURE = "AfterBatchProcessedFailure_20161019_nz";
        public const string BEFORE_BATCH_REPROCESS_ITEM = "BeforeBatchReprocessItem_20161019_nz";

        public const string AFTER_LINK_USER_ENTRY_CAPTURE = "AfterUserEntryItemsCaptured_20161128_nz";

        /// <summary>
        /// Seven transaction-processing stages: before and after translation to a transaction,
        /// before and after sending, before and after the final send, and after conversion back to
        /// an object.
        /// </summary>
        public const string TRANSACTION_PROCESSING_AFTER_SEND_FINAL_TRANSACTION = "_transactionProcessing_afterSendFinalTransaction_20170721_nz";
        public const string TRANSACTION_PROCESSING_AFTER_SEND_TRANSACTION = "_transactionProcessing_afterSendTransaction_20170721_nz";
        public const string TRANSACTION_PROCESSING_AFTER_TRANSACTION_CONVERTED_TO_OBJECT = "_transactionProcessing_afterTransactionConvertedToObject_20170721_nz";
        public const string TRANSACTION_PROCESSING_AFTER_TRANSLATION_OF_OBJECT_TO_TRANSACTION = "_transactionProcessing_afterTranslationOfObjectToTransaction_20170721_nz";
        public const string TRANSACTION_PROCESSING_BEFORE_SEND_FINAL_TRANSACTION = "_transactionProcessing_beforeSendFinalTransaction_20170721_nz";
        public const string TRANSACTION_PROCESSING_BEFORE_SEND_TRANSACTION = "_transactionProcessing_beforeSendTransaction_20170721_nz";
        public const string TRANSACTION_PROCESSING_BEFORE_TRANSLATION_OF_OBJECT_TO_TRANSACTION = "_transactionProcessing_beforeTranslationOfObjectToTransaction_20170721_nz";

    }
}
