/*
 * The base shape for database entities, with a settable Uri as the identifier.
 */
using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
    public interface IEntity
    {
        Uri Id { get; set; }
    }
}
