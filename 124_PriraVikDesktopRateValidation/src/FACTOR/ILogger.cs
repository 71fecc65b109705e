/*
 * Two-method logging contract. NoOpLogger discards every message, so it can take the place of a
 * missing logger.
 */
namespace PriraVik.Desktop.RateValidation.FACTOR
{
    public interface ILogger
    {
        void LogInfo(string message);
        void LogError(string message);
    }

    class NoOpLogger : ILogger
    {
        public void LogError(string message)
        {
            
        }

        public void LogInfo(string message)
        {
            
        }
    }

}
