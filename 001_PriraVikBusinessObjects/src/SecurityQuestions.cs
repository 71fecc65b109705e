namespace PriraVik.BusinessObjects
{
    /// <summary>
    /// The questions offered when a password is set, to check the person who asks to reset it.
    /// </summary>
    public static class SecurityQuestions
    {
        public static readonly string[] QUESTIONS = new string[]
        {
            "What was the name of your first pet?",
            "In what city were you born?",
            "What was the name of your first school?",
            "What is your mother's maiden name?",
            "What was the make of your first car?"
        };
    }
}
