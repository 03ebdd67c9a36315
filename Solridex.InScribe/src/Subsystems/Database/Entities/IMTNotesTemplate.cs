/*
 * An entity shape that carries MTNotes text, an optional dismiss flag and a nullable last-update
 * timestamp with its offset.
 */
using System;

namespace Solridex.InScribe.Subsystems.Database.Entities
{
    public interface IMTNotesTemplate
    {
        Uri Id { get; set; }
        bool? CanDismiss { get; set; }
        string MTNotes { get; set; }  
        DateTimeOffset? LastMTNotesUpdate { get; set; }  
    }
}
