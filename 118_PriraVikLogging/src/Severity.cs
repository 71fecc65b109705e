/*
 * Severity levels that EventCategory.MinimumSeverity and ValidateModulesAndAdd choose from.
 */
namespace PriraVik.Logging
{
	public enum Severity
	{
		All,

		Off,

		Critcal,

		Error,

		Warning,

		Information,

		Verbose,

		ActivityTracing
	}
}
