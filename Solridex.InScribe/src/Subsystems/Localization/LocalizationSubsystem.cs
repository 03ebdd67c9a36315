using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows;
using Solridex.InScribe.Subsystems.Localization.Entities;

namespace Solridex.InScribe.Subsystems.Localization
{
    /// <summary>
    /// Subsystem for managing localization and translation of the application.
    /// </summary>
    public class LocalizationSubsystem
    {
        /// <summary>
        /// Initialize must run before any other member. Until then supportedLanguages and the
        /// string sets are null.
        /// </summary>
        private List<LanguageViewModel> supportedLanguages;

        private TraceSource traceSource;

        private LocalizedStrings defaultLocalizedStrings;
        private LocalizedStrings currentLocalizedStrings;

        /// <summary>
        /// Initializes a new instance of the <see cref="LocalizationSubsystem"/> class
        /// and sets up the trace source.
        /// </summary>
        public LocalizationSubsystem()
        {
            traceSource = InScribeLoggerFactory.GetLogger(GetType().FullName);
        }

        /// <summary>
        /// Initializes the localization subsystem.
        /// </summary>
        public void Initialize()
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "Initialize");

            try
            {
                // The default editor region settings, these are "compiled in" so there's
                // no need to test them against language resource dictionaries we may load
                // since if we ever load them we know exactly what they look like.  They're
                // also guaranteed to not be null, or else the application can't even start.
                var defaultLanguageViewModel = new LanguageViewModel
                {
                    Code = "en-US",
                    Name = "English",
                    Package = new Uri("pack://application:,,,/Subsystems/Localization/ResourceDictionaries/Localization.en-US.xaml"),
                };

                // Setting Source loads the pack resource right away. If the dictionary is missing,
                // this throws.
                var defaultResourceDictionary = new ResourceDictionary()
                {
                    Source = defaultLanguageViewModel.Package,
                };

                // The current strings start as the same instance as the defaults. A failed
                // SetLanguage leaves them unchanged.
                defaultLocalizedStrings = defaultResourceDictionary["LocalizedStrings"] as LocalizedStrings;
                currentLocalizedStrings = defaultLocalizedStrings;

                // Add known languages
                this.supportedLanguages = new List<LanguageViewModel>();
                // en-US comes first and is also the fallback returned by FindClosestLanguage.
                this.supportedLanguages.Add(defaultLanguageViewModel);
                this.supportedLanguages.Add(new LanguageViewModel
                {
                    Code = "sv",
                    Name = "Svenska",
                    Package = new Uri("pack://application:,,,/Subsystems/Localization/ResourceDictionaries/Localization.sv.xaml"),
                });
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Gets the current localized strings. These hold the localized strings
        /// for the application and serve as the tool repository for the localized
        /// strings in the application.
        /// </summary>
        public LocalizedStrings Current => currentLocalizedStrings;

        /// <summary>
        /// Gets the supported languages list.
        /// </summary>
        /// <returns></returns>
        public List<LanguageViewModel> GetSupportedLanguages()
        {
            return supportedLanguages;
        }

        /// <summary>
        /// Finds the closest language to the specified culture info.
        /// </summary>
        /// <param name="cultureInfo"></param>
        /// <returns></returns>
        public string FindClosestLanguage(CultureInfo cultureInfo)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "FindClosestLanguage");

            try
            {
                var cultureInfoSearch = cultureInfo;
                // The search walks up the culture parent chain. For example, sv-FI is not
                // supported, its parent sv matches, and "sv" is returned. The invariant culture
                // has an empty Name, which ends the loop.
                while (cultureInfoSearch != null && !string.IsNullOrEmpty(cultureInfoSearch.Name))
                {
                    var languageMatch = supportedLanguages.Any(i => i.Code == cultureInfoSearch.Name);
                    if (languageMatch)
                    {
                        return cultureInfoSearch.Name;
                    }

                    cultureInfoSearch = cultureInfoSearch.Parent;

                    // See: https://learn.microsoft.com/en-us/dotnet/api/system.globalization.cultureinfo.parent?view=net-8.0
                    if (cultureInfoSearch == cultureInfoSearch.Parent)
                    {
                        // The invariant culture is its own parent. Stopping here prevents an
                        // endless loop.
                        break;
                    }
                }

                // The default display is always en-US
                return "en-US";
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Sets the language for the application by loading the localized strings
        /// from the specified resource dictionary. The localized strings are verified
        /// to ensure they contain all the required text that is defined in the
        /// default localized strings (since it's compiled-in it will always contain
        /// all the expected language categories.
        /// </summary>
        /// <param name="localizedLanguage">The localized language to set.</param>
        /// <param name="resourceDictionary">The resource dictionary containing the localized strings.</param>
        public void SetLanguage(string localizedLanguage, ResourceDictionary resourceDictionary)
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "SetLanguage");

            try
            {
                // Language codes are compared exactly and case-sensitively. An unknown code is
                // logged and nothing changes.
                var localizationPackage = supportedLanguages
                    .Where(i => i.Code == localizedLanguage)
                    .Select(i => i.Package)
                    .FirstOrDefault();

                if (null == localizationPackage)
                {
                    traceSource.TraceEvent(TraceEventType.Error, 0, "Unable to load localization pack: {0}", localizedLanguage);

                    return;
                }

                var localizationResourceDictionary = new ResourceDictionary()
                {
                    Source = localizationPackage,
                };

                // A dictionary without a LocalizedStrings entry leaves the current language
                // unchanged.
                var result = localizationResourceDictionary["LocalizedStrings"] as LocalizedStrings;
                if (result == null)
                {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "Resource dictionary did not contain localized strings");

                    return;
                }

                // This will compare the loaded localization strings recursively against
                // the compiled-in default strings, populating any missing values with
                // the default.
                MemberwiseLocalizationVerification(result, defaultLocalizedStrings);

                // Once the verification is done, update the reference to the current localized strings
                currentLocalizedStrings = result;

                // Apply the new localization pack
                resourceDictionary.MergedDictionaries.Add(localizationResourceDictionary);
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }

        /// <summary>
        /// Performs memberwise verification of the localization strings, comparing the target localized strings against
        /// the master strings.  Any missing values in the target are populated with the master values, and a warning is logged.
        /// </summary>
        /// <param name="target">The target object to verify.</param>
        /// <param name="master">The master object to compare against.</param>
        /// <param name="path">The current property path being verified.</param>
        private void MemberwiseLocalizationVerification(object target, object master, string path = "")
        {
            traceSource.TraceEvent(TraceEventType.Start, 0, "MemberwiseLocalizationVerification");

            try
            {
                if (target == null)
                {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "Unable to verify localization, target is null for path: {0}", path);

                    return;
                }

                if (master == null)
                {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "Unable to verify localization, master is null for path: {0}", path);

                    return;
                }

                // The exact runtime type is compared, so a subclass instance in either tree skips
                // the whole subtree.
                if (master.GetType() != target.GetType())
                {
                    traceSource.TraceEvent(TraceEventType.Warning, 0, "Unable to verify localization, master and target are not of the same type for path: {0}", path);

                    return;
                }

                // Only public instance properties are walked. Each one must be readable and
                // writable, or GetValue or SetValue throws.
                foreach (PropertyInfo p in master.GetType().GetProperties())
                {
                    string currentPath;
                    // The path uses dot notation, such as MainWindow.RibbonTabs.Home.Label, and
                    // appears only in log messages.
                    if (string.IsNullOrEmpty(path))
                    {
                        currentPath = p.Name;
                    }
                    else
                    {
                        currentPath = $"{path}.{p.Name}";
                    }

                    var propertyType = p.PropertyType;
                    var masterValue = p.GetValue(master);
                    var targetValue = p.GetValue(target);

                    if (propertyType == typeof(string))
                    {
                        var masterStringValue = masterValue as string;
                        var targetStringValue = targetValue as string;

                        // An empty default string is logged and left alone, so the target keeps
                        // its own value even if that value is empty too.
                        if (string.IsNullOrEmpty(masterStringValue))
                        {
                            traceSource.TraceEvent(TraceEventType.Error, 0, "Master localization is missing a value: {0}", currentPath);
                        }
                        else if (string.IsNullOrEmpty(targetStringValue))
                        {
                            traceSource.TraceEvent(TraceEventType.Warning, 0, "Target localization is missing a value: {0}", currentPath);

                            // An empty target string counts as missing, not only a null one.
                            p.SetValue(target, masterStringValue);
                        }
                    }
                    else
                    {
                        if (masterValue == null)
                        {
                            traceSource.TraceEvent(TraceEventType.Error, 0, "Master localization is missing a value: {0}", currentPath);
                        }
                        else if (targetValue == null)
                        {
                            traceSource.TraceEvent(TraceEventType.Warning, 0, "Target localization is missing a value: {0}", currentPath);

                            // Assign the master value to the target object
                            p.SetValue(target, masterValue);
                        }
                        else
                        {
                            // Recursion follows the object graph. A reference cycle would never
                            // end, so these entities must stay trees.
                            MemberwiseLocalizationVerification(targetValue, masterValue, currentPath);
                        }
                    }
                }
            }
            finally
            {
                traceSource.TraceEvent(TraceEventType.Stop, 0);
            }
        }
    }
}
