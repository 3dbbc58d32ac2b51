using System;

namespace BelveFen.Core.Options {
	/// <summary>
	/// Signals that a line could not be properly parsed or found to be compliant with the expected format.
	/// </summary>
	public class OptionParseException : Exception {
		public OptionParseException() : base() { }
	}

	/// <summary>
	/// Thrown when an option cannot be set because it is considered readonly.
	/// </summary>
	public class OptionIsLockedException : Exception {
		public OptionIsLockedException() : base() { }
	}

	/// <summary>
	/// Thrown when there is no option registered with the given name.
	/// </summary>
	public class OptionNotRegisteredException : Exception {
		/// <summary>
		/// Holds the looked-up name as given, which may not be a valid option name at all.
		/// </summary>
		public string OptionName { get; set; }
		public OptionNotRegisteredException(string optionName) : base() { OptionName = optionName; }
	}

	/// <summary>
	/// Thrown when an option with the same name already exists.
	/// </summary>
	public class OptionAlreadyRegisteredException : Exception {
		public Option Option { get; private set; }
		/// <summary>
		/// Carries the rejected option, not the one already registered under that name.
		/// </summary>
		public OptionAlreadyRegisteredException(Option option) : base() { this.Option = option; }
	}
}
