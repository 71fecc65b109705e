/*
 * Holds a hot-key pressed event ID and, in LinkCore, IDs of core events: batch completion and
 * failure, file processing, integration load, user authentication, object publishing, lookup
 * failure and user entry capture. A string comparison sees only their text, so a constant can be
 * renamed without changing what it matches, while editing its text does change that.
 */
using System.Collections.Generic;

namespace PriraVik.Client.Infrastructure.IntegrationWizard.EventIDs
{
   public static class HotKeys
   {
       public const string HOT_KEY_PRESSED = "HotKeyPressed_20160301";
   }

    public static class LinkCore
    {
        public const string AFTER_BATCH_PROCESS_COMPLETE = "AfterBatchProcessIsComplete_20161024_0715_nz";
        public const string FILE_PROCESSED_EVENT = "FileProcessedFromLink_20160816_NZ";
        public const string BATCH_DATA_SET_IS_EMPTY_EVENT = "BatchDataSetIsEmpty_20161018";
        public const string FILE_BEFORE_READ_DATA_SET = "LinkFileBeforeReadFileForDataset_20161018";
       
 
        /// <summary>
        /// This is intended to load external integrations
        /// that are self-contained.
        /// </summary>
        public const string AFTER_INTEGRATION_LOAD = "AFTER_INTEGRATION_LOADED_DATA_20150313";
        /// <summary>
        /// Event that marks the end of the logon process
        /// </summary>
        public const string AFTER_USER_AUTHENTICED = "AFTER_USER_AUTHENTICATION_20150421";
        /// <summary>
        /// Dictionary key used to get access to logged on user
        /// </summary>
        public const string AFTER_USER_AUTHENTICED_Values = "Authenticated_User_20150421";

        /// <summary>
        /// The two AFTER_INTEGRATION constants share a suffix and differ in prefix, one named for
        /// the event and one for the published object.
        /// </summary>
        public const string AFTER_INTEGRATION_Event_ID = "EVENT-483F-84FA-17EE74E9CFB5";
        public const string AFTER_INTEGRATION_EVENT_OBJECT_PUBLISHED = "OBJECT_PUBLISHED-483F-84FA-17EE74E9CFB5";

        /// <summary>
        /// AFTER_OBJECT_PUBLISHED_EVENT_ID and its OBJECT_TYPE companion pair the same way;
        /// BEFORE_OBJECT_PUBLISHED_EVENT_ID has no companion.
        /// </summary>
        public const string AFTER_OBJECT_PUBLISHED_EVENT_ID = "6E76CFFB-A6E9-4618-A040-62BE70E285DE";
        public const string AFTER_OBJECT_PUBLISHED_EVENT_OBJECT_TYPE = "OBJECT_TYPE-4618-A040-62BE70E285DE";
        public const string BEFORE_OBJECT_PUBLISHED_EVENT_ID = "BFRE_OBJ_PUB_20160805_NZ";

        /// <summary>
        /// Lookup failure has two IDs: one for the failure itself and one for closing the message
        /// box about it.
        /// </summary>
        public const string AFTER_INTG_LOOKUP_FAILURE_EVENT_ID = "AfterIntgLkpFail_20150612_0123";

        public const string AFTER_INTG_LOOKUP_FAILURE_MESSAGE_BOX_CLOSED_EVENT_ID = "AfterIntgLkpFailMsg_20150612_0123";
        /// <summary>
        /// The batch and Link dataset IDs are distinct strings, so a match on one never matches the
        /// other.
        /// </summary>
        public const string AFTER_BATCH_OBTAINED_DATASET = "AfterBtchDataSetFnd_20160805_nz";
        public const string AFTER_LINK_OBTAINED_DATASET = "AfterLinkDataSetFnd_20160805_nz";
        /// <summary>
        /// A batch failure and the reprocessing of an item get separate IDs.
        /// </summary>
        public const string AFTER_BATCH_PROCESSED_FAILURE = "AfterBatchProcessedFailure_20161019_nz";
        public const string BEFORE_BATCH_REPROCESS_ITEM = "BeforeBatchReprocessItem_20161019_nz";
        public const string AFTER_LINK_USER_ENTRY_CAPTURE = "AfterUserEntryItemsCaptured_20161128_nz";

    }



}
