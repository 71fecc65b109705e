namespace ConsoleTester
{
    /// <summary>
    /// These values differ from the flag names the jobs register, e.g. "/RunJobID" here against
    /// "RunJobByID".
    /// </summary>
    public static class CONSTANTS
    {
        /// <summary>
        /// Flag used in application launch parameter: Run specific job by ID. 
        /// </summary>
        public const string FLAG_RUN_JOB = "/RunJobID";

        /// <summary>
        /// Flag to run any job that is manually configured in the Server Settings.
        /// </summary>
        public const string FLAG_RUN_ALL_JOBS = "/RunAllManualJobs"; 

        public const string FLAG_LIST_JOBS = "/ListConfiguredJobs";

        /// <summary>
        /// Prompts to user to press a key to continue at the end of the console.  Should always be last item passed into the user command line.
        /// </summary>
        public const string FLAG_PROMPT_EXIT = "/PromptExit"; 
    }
}
