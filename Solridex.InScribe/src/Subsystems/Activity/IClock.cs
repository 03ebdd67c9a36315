/*
 * Exposes the current time as a property, so code can read the time from an injected source.
 */
using System;

namespace Solridex.InScribe.Subsystems.Activity;

public interface IClock
{
    DateTime Now { get; }
}
