using System;

using Solridex.Atom;
using Solridex.Core;
using Solridex.OAuth2;

namespace Solridex.InScribe.ServiceProxy
{
  /// <summary>
  /// Defines a container.
  /// </summary>
  public interface IContainer
  {
    /// <summary>
    /// Gets or sets the container identifier.
    /// </summary>
    Uri Id { get; set; }
  }

  /// <summary>
  /// Defines a strongly typed container.
  /// </summary>
  /// <typeparam name="T">The content type.</typeparam>
  public interface IContainer<T> : IContainer
  {
    /// <summary>
    /// Gets or sets the container content.
    /// </summary>
    T Content { get; set; }
  }
}
