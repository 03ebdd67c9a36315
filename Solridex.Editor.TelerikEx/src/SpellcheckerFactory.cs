/*
 * Wraps one lazily created SentrySpellchecker engine and exposes its dictionaries and settings as
 * options that can be read and written before the engine exists. Values set early are cached and
 * handed to the engine when it is first built. Values set later go to both the cache and the live
 * engine. Reads fill the cache from the engine, creating it if needed, and both setters raise
 * Changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Solridex.Editor.Common.Spellchecking;
using Solridex.Editor.Spellchecking.Spellchecking.Sentry;

namespace Solridex.Editor.TelerikEx
{

    internal class SpellcheckerFactory
    : IDisposable, ISpellcheckerFactory, ISpellcheckerOptions
    {

      private IEnumerable<DictionaryFile> _dictionaries;
      private SpellcheckSettings _settings;
      private readonly Lazy<ISpellchecker> _engine;
      private bool _disposed;
      /// <summary>
      /// Starts as an empty handler so the setters can invoke it without a null check.
      /// </summary>
      private EventHandler _Changed = (a, b) => { };

      public SpellcheckerFactory()
      {
        // The engine is built on first use of EngineOptions or SpellcheckerEngine, so setters
        // called before then only fill the caches.
        _engine = new Lazy<ISpellchecker>(() => CreateSpellcheckerEngine());
      }

      private void CheckDisposed()
      {
        if (_disposed)
          throw new ObjectDisposedException(nameof(SpellcheckerFactory));
      }

      /// <summary>
      /// Reading this forces engine creation; the cast assumes the engine also implements
      /// ISpellcheckerOptions.
      /// </summary>
      private ISpellcheckerOptions EngineOptions => (ISpellcheckerOptions)_engine.Value;

      private void EnsureDictionaries()
      {
        if (_dictionaries is null)
        {
          _dictionaries = EngineOptions.GetDictionaries().ToArray();
        }
      }

      private void EnsureSettings()
      {
        if (_settings is null)
        {
          _settings = EngineOptions.GetSettings();
        }
      }

      public IEnumerable<DictionaryFile> GetDictionaries()
      {
        CheckDisposed();
        EnsureDictionaries();
        // Returns a fresh copy on each call so callers cannot alter the cached array.
        return _dictionaries.ToArray();
      }

      public void SetDictionaries(
        IEnumerable<DictionaryFile> dictionaries
      )
      {
        CheckDisposed();
        _dictionaries = dictionaries.ToArray();
        // Skipping an engine that does not exist yet is enough, because CreateSpellcheckerEngine
        // applies the cached values when it runs.
        if (this._engine.IsValueCreated)
        {
          EngineOptions.SetDictionaries(dictionaries);
        }
        _Changed(this, EventArgs.Empty);
      }

      public SpellcheckSettings GetSettings()
      {
        CheckDisposed();
        EnsureSettings();
        // Hands out a copy made by the copy constructor, so changes to the result do not reach the
        // cache.
        return new SpellcheckSettings(_settings);
      }

      public void SetSettings(SpellcheckSettings settings)
      {
        CheckDisposed();
        _settings = new SpellcheckSettings(settings);
        if (this._engine.IsValueCreated)
        {
          EngineOptions.SetSettings(settings);
        }
        _Changed(this, EventArgs.Empty);
      }

      event EventHandler ISpellcheckerOptions.Changed
      {
        add { _Changed += value; }
        remove { _Changed -= value; }
      }

      void IDisposable.Dispose()
      {
        if (_disposed) return;
        _disposed = true;
        // Checking IsValueCreated avoids building an engine only to dispose it.
        if (this._engine.IsValueCreated)
        {
          (this._engine.Value as IDisposable)?.Dispose();
        }
      }

      /// <summary>
      /// Serves as the Lazy factory; calling it directly returns a separate engine that this class
      /// neither caches nor disposes.
      /// </summary>
      public ISpellchecker CreateSpellcheckerEngine()
      {
        CheckDisposed();
        var engine = new SentrySpellchecker();
        if (_settings is not null)
        {
          (engine as ISpellcheckerOptions).SetSettings(this._settings);
        }
        if (_dictionaries is not null)
        {
          (engine as ISpellcheckerOptions).SetDictionaries(this._dictionaries);
        }
        return engine;
      }

      ISpellchecker ISpellcheckerFactory.SpellcheckerEngine
      {
        get
        {
          CheckDisposed();
          return _engine.Value;
        }
      }

      ISpellcheckerOptions ISpellcheckerFactory.SpellcheckerOptions => this;

    }
}
