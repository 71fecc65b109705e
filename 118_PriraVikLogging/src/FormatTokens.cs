/*
 * Supplies the placeholder tokens a message template may contain and the default template that
 * Listener uses for MessageFormat. Both getters build a new value on every read.
 */
using System;

namespace PriraVik.Logging
{
	public class FormatTokens
	{
		public FormatTokens()
		{

		}

		public static String[] AllowedTokens
		{
			get
			{
				// A new array is returned on each call, so a caller that changes its copy can't
				// alter the list that others see.
				String[] allowedTokens = new String[]{
					"{message}",
					"{category}",
					"{priority}",
					"{eventid}",
					"{severity}",
					"{title}",
					"{timestamp}",
					"{machine}",
					"{localMachine}",
					"{appDomain}",
					"{localAppDomain}",
					"{processId}",
					"{localProcessId}",
					"{processName}",
					"{localProcessName}",
					"{threadName}",
					"{win32ThreadId}",
					"{newline}",
					"{tab}"
				};

				return allowedTokens;
			}
		}

		public static String DefaultTemplate
		{
			get
			{
				// Each line ends with both the {newline} token and a literal newline, except the
				// last line, which has only the token.
				String defaultTemplate = "Timestamp: {timestamp}{newline}\n";
				defaultTemplate += "Message: {message}{newline}\n";
				defaultTemplate += "Category: {category}{newline}\n";
				defaultTemplate += "Priority: {priority}{newline}\n";
				defaultTemplate += "EventId: {eventid}{newline}\n";
				defaultTemplate += "Severity: {severity}{newline}\n";
				defaultTemplate += "Title:{title}{newline}\n";
				defaultTemplate += "Machine: {localMachine}{newline}\n";
				defaultTemplate += "Process Name: {localProcessName}{newline}\n";
				defaultTemplate += "Thread Name: {threadName}{newline}";
				return defaultTemplate;
			}
		}
	}
}
