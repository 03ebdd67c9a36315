using System.Runtime.CompilerServices;

using Solridex.Atom;
using Solridex.Core;

namespace Solridex.InScribe.ServiceProxy
{
  /// <summary>
  /// Defines a content container factory for a specified container type.
  /// </summary>
  /// <typeparam name="TContainer">The container type.</typeparam>
  internal interface IContainerFactory<TContainer>
  {
    /// <summary>
    /// Gets a container from the specified entry.
    /// </summary>
    /// <param name="entry">The entry.</param>
    /// <returns></returns>
    TContainer GetContainer(Entry entry);
  }

  /// <summary>
  /// Defines a content container factory for a specified container type.
  /// </summary>
  /// <typeparam name="TModel">The content type.</typeparam>
  /// <typeparam name="TContainer">The container type.</typeparam>
  internal interface IContainerFactory<TModel, TContainer> where TContainer : IContainer<TModel>
  {
    /// <summary>
    /// Gets a container for the specified content and entry.
    /// </summary>
    /// <param name="source">The content.</param>
    /// <param name="entry">The entry.</param>
    /// <returns></returns>
    TContainer GetContainer(TModel source, Entry entry);

    /// <summary>
    /// Gets the content model serializer.
    /// </summary>
    /// <returns></returns>
    IXmlSerializer<TModel> GetModelSerializer();
  }
}
