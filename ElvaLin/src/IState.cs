using System;
using System.Collections.Generic;

namespace ElvaLin
{
    /// <summary>
    /// Describes a simple state having
    /// - several possible values.
    /// - a current value.
    ///
    /// Values are numeric, but several match a literal state name,
    /// helping displaying current state value.
    ///
    /// May be the state of the environment, like Network connection quality,
    /// or a state of a device, like a battery.
    /// Implementation must support state change event notification.
    /// </summary>
    public interface IState
    {
        /// <summary>
        /// Gets the name of the state.
        /// </summary>
        String Name { get; }

        /// <summary>
        /// Gets the current state (numeric) value.
        /// </summary>
        UInt32 CurrentStateValue { get; }

        /// <summary>
        /// Efficient way to get all the state values.
        /// </summary>
        IEnumerable<String> GetPossibleValueLiterals();
		
        /// <summary>
        /// Gets the current state (human readable) value literal.
        /// </summary>
        String CurrentStateValueLiteral { get; }
    }
}
