/*
 * Collects usage telemetry and sends it to App Center Analytics, with Crashes also receiving fatal
 * exceptions. InitializeAsync starts App Center, sends the OS version and creates the aggregate
 * and feature dictionaries, so it must run before the aggregate, feature or upload methods. Single
 * events go out immediately through the private TrackEvent. Ratios and timings instead accumulate
 * per key and are turned into coarse bucket labels only when UploadAllHitsAsync drains them.
 * Features registered at initialization are marked when used, and the upload reports the ones that
 * never were.
 */
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace Solridex.InScribe.Subsystems.Analytics
{
    public class AnalyticsSubsystem
    {
        public const string APP_CENTER_ID_TEST = "<APP_CENTER_ID_TEST>";
        public const string APP_CENTER_ID_PROD = "<APP_CENTER_ID_PROD>";

        private TraceSource traceSource = InScribeLoggerFactory.GetLogger(typeof(AnalyticsSubsystem).FullName);
        /// <summary>
        /// UploadAllHitsAsync polls until this set is empty before it returns.
        /// </summary>
        private HashSet<Task> trackingTasks;
        /// <summary>
        /// Per-key running aggregates; the value comparers make keys with equal strings share one
        /// entry.
        /// </summary>
        private Dictionary<TimingKey, AggregateTiming> aggregateTimings;
        private Dictionary<EventKey, AggregateRatio> aggregateRatios;
        /// <summary>
        /// Maps each registered feature to whether it was used since initialization; only keys
        /// present here can be tracked.
        /// </summary>
        private Dictionary<EventKey, bool> aggregateFeatures;

        public AnalyticsSubsystem()
        {
        }

        /// <summary>
        /// Returns an already-completed task, because all the work runs synchronously on the
        /// caller's thread.
        /// </summary>
        public Task InitializeAsync(string userTrackingIdentifier)
        {
            try
            {
                // Defaults to the test ID and switches to production only when the informational
                // version looks like a release number.
                string appCenterId = AnalyticsSubsystem.APP_CENTER_ID_TEST;
                string appVersion = Assembly.GetExecutingAssembly().GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion;
                bool isLiveVersion = Regex.IsMatch(appVersion, @"^(\d+)\.(\d+)\.(\d+)\.(\d+)\)?$");
                if (isLiveVersion)
                {
                    appCenterId = AnalyticsSubsystem.APP_CENTER_ID_PROD;
                }
                AppCenter.LogLevel = Microsoft.AppCenter.LogLevel.Info;
                // Start comes before the registry read so that the OS version event below is sent
                // after the SDK is running.
                AppCenter.Start(appCenterId, typeof(Microsoft.AppCenter.Analytics.Analytics), typeof(Crashes));

                // Attach Operating System type name
                using (RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion", false))
                {
                    // ex: "10","0","22000" => "Windows NT 10.0.22000"
                    string currentMajorVersionNumber = registryKey.GetValue("CurrentMajorVersionNumber").ToString();
                    string currentMinorVersionNumber = registryKey.GetValue("CurrentMinorVersionNumber").ToString();
                    string currentBuildNumber = registryKey.GetValue("CurrentBuildNumber").ToString();

                    string operatingSystemVersion = $"Windows NT {currentMajorVersionNumber}.{currentMinorVersionNumber}.{currentBuildNumber}";
                    TrackEvent("System Info", "Operating System Version", operatingSystemVersion);
                }
            }
            catch (Exception ex)
            {
                // This catch covers the whole try block, so an exception from the version lookup
                // or the App Center start also lands here; initialization continues below either
                // way.
                traceSource.TraceEvent(TraceEventType.Warning, 0, $"Unable to access registry to fetch current OS version: {ex}");
            }

            // Created after the try so that the tracking state exists even when startup telemetry
            // failed.
            this.trackingTasks = new HashSet<Task>();
            this.aggregateTimings = new Dictionary<TimingKey, AggregateTiming>(comparer: new TimingKeyEqualityComparer());
            this.aggregateRatios = new Dictionary<EventKey, AggregateRatio>(comparer: new EventKeyEqualityComparer());

            // Register feature usage trackers
            this.aggregateFeatures = new Dictionary<EventKey, bool>(comparer: new EventKeyEqualityComparer())
            {
                {FeatureEventKeys.BenchmarkKBHasCredentials, false},
                {FeatureEventKeys.BenchmarkKBApplyAssociate, false},
                {FeatureEventKeys.ConnectedFootpedal, false}
            };

            this.traceSource.TraceEvent(TraceEventType.Information, 0, "Initialized tracker: " + userTrackingIdentifier);

            return Task.FromResult(0);
        }

        /// <summary>
        /// Drains each aggregate dictionary into events. Values are copied to a list and the
        /// dictionary is cleared before sending, so a later upload starts from empty counts.
        /// </summary>
        public async Task UploadAllHitsAsync(CancellationToken cancellationToken)
        {
            List<AggregateRatio> aggregateRatios = this.aggregateRatios.Values.ToList();
            this.aggregateRatios.Clear();

            foreach (AggregateRatio aggregate in aggregateRatios)
            {
                // Ratio lies between 0 and 1, so this gives 0 to 100; 3 hits and 1 miss give 0.75,
                // then 75, then "70 - 80%". Math.Round rounds halves to even, so 12.5 becomes 12.
                uint ratioPercentage = (uint)Math.Round(aggregate.Ratio * 100.0);
                string ratioPercentageLabel = GetPercentageLabelValue(ratioPercentage);
                TrackEvent(aggregate.Key.Category, aggregate.Key.Action, ratioPercentageLabel);
            }

            List<AggregateTiming> aggregateTimings = this.aggregateTimings.Values.ToList();
            this.aggregateTimings.Clear();

            foreach (AggregateTiming aggregate in aggregateTimings)
            {
                // Average divides by the request count, which is at least one because each entry
                // gets a TrackTiming call right after GetAggregate creates it.
                string averageTimingLabel = GetUserTimingSecondsLabelValue(aggregate.Average);
                TrackEvent(aggregate.Key.Category, aggregate.Key.Variable, averageTimingLabel);
            }

            // Clearing also drops the feature registrations, so a TrackFeatureUse call after an
            // upload takes the unregistered-feature path unless InitializeAsync runs again.
            List<KeyValuePair<EventKey, bool>> aggregateFeatures = this.aggregateFeatures.ToList();
            this.aggregateFeatures.Clear();

            // record features not used this session as events
            foreach (KeyValuePair<EventKey, bool> featureUseKV in aggregateFeatures)
            {
                // Only unused features are sent, with the key's own label as the property value;
                // used ones were already reported by TrackFeatureUse.
                if (featureUseKV.Value == false)
                {
                    TrackEvent(featureUseKV.Key.Category, featureUseKV.Key.Action, featureUseKV.Key.Label);
                }
            }

            // Cancellation is checked only between 250 ms delays and throws
            // OperationCanceledException, which happens after all the events above have been sent.
            while (this.trackingTasks.Count > 0)
            {
                cancellationToken.ThrowIfCancellationRequested();
                await Task.Delay(250);
            }

            return;
        }

        /// <summary>
        /// Sends a "Screen View" event that names the window's runtime type and its size.
        /// </summary>
        public void TrackWindow(Window window)
        {
            string screenName = window.GetType().Name;
            // ActualWidth and ActualHeight are doubles truncated toward zero; a window that has
            // not been laid out yet reports 0 by 0.
            System.Drawing.Size viewPortSize = new System.Drawing.Size((int)window.ActualWidth, (int)window.ActualHeight);

            var eventProperties = new Dictionary<string, string>
            {
                {"Screen Name", screenName},
                {"View Port", viewPortSize.ToString()}
            };

           this.TrackEvent("Screen View", eventProperties);
        }

        /// <summary>
        /// Wraps one property and label into the dictionary form that the private overload sends.
        /// </summary>
        public void TrackEvent(string eventName, string propertyKey, string label)
        {
            var eventProperties = new Dictionary<string, string> {{propertyKey, label}};

            TrackEvent(eventName, eventProperties);
        }

        /// <summary>
        /// Every event path goes through here. SDK failures are logged rather than thrown, so
        /// telemetry errors from this call do not reach callers.
        /// </summary>
        private void TrackEvent(string eventName, Dictionary<string, string> properties)
        {
            try
            {
#pragma warning disable CS0618 // Type or member is obsolete
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent(eventName, properties);
#pragma warning restore CS0618 // Type or member is obsolete
            }
            catch (Exception exception)
            {
                this.traceSource.TraceEvent(TraceEventType.Error, 0, $"An error occurred while tracking an event: {exception}");
            }
        }

        /// <summary>
        /// Reads the timer now, so the measured span ends at this call.
        /// </summary>
        public void TrackTiming(Timer timer, string eventName, string labelName)
        {
            TimeSpan elapsedTime = timer.GetLapsedTime();
            this.TrackTiming(elapsedTime, eventName, labelName);
        }

        /// <summary>
        /// Sends one event immediately with the duration reduced to a bucket label, unlike
        /// TrackAggregateTiming, which accumulates until upload.
        /// </summary>
        public void TrackTiming(TimeSpan time, string eventName, string labelName)
        {
            // Ensures that the time permits events (must be nonzero)
            TimeSpan mininumTime = TimeSpan.FromMilliseconds(1);
            // A zero or negative span, which is possible when DateTime.Now moves backward, is
            // raised to 1 ms.
            if (time < mininumTime)
            {
                time = mininumTime;
            }
            string label = GetUserTimingSecondsLabelValue(time);

            var eventProperties = new Dictionary<string, string> { { labelName, label } };

            TrackEvent(eventName, eventProperties);
        }

        /// <summary>
        /// Adds this timer's elapsed time to the running total for the key. Keys that differ only
        /// by label stay separate but are sent at upload under the same category and variable.
        /// </summary>
        public void TrackAggregateTiming(Timer timer, string category, string variable, string label)
        {
            TimingKey key = new TimingKey { Category = category, Variable = variable, Label = label };
            AggregateTiming aggregate = this.aggregateTimings.GetAggregate(key);

            aggregate.TrackTiming(timer);
        }

        /// <summary>
        /// Counts one hit or miss for the key; the resulting percentage is bucketed and sent at
        /// upload.
        /// </summary>
        public void TrackAggregateRatio(bool wasHit, string category, string action, string label)
        {
            EventKey key = new EventKey { Category = category, Action = action, Label = label };
            AggregateRatio aggregate = this.aggregateRatios.GetAggregate(key);

            aggregate.Track(wasHit);
        }

        /// <summary>
        /// Fatal exceptions go to Crashes as well as to the "Exception" event; non-fatal ones are
        /// sent only as the event.
        /// </summary>
        public void TrackException(Exception exception, bool isFatal = false)
        {
            if (isFatal)
            {
                Crashes.TrackError(exception);
            }
            TrackException(description: exception.ToString(), isFatal: isFatal);
        }

        private void TrackException(string description, bool isFatal = false)
        {
            var eventProperties = new Dictionary<string, string>
            {
                { "Description", description },
                { "Is Fatal", isFatal.ToString() }
            };

            TrackEvent("Exception", eventProperties);
        }

        /// <summary>
        /// Sends the feature event on every call and marks the feature as used, so the upload does
        /// not report it as unused.
        /// </summary>
        public void TrackFeatureUse(EventKey featureEventKey)
        {
            // An unregistered key is reported as a non-fatal "Exception" event and not as feature
            // use.
            if (!this.aggregateFeatures.ContainsKey(featureEventKey))
            {
                TrackException(description: $"App attempted to track unregistered feature use: Category={featureEventKey.Category}, Action={featureEventKey.Action}, Label={featureEventKey.Label}");
                return;
            }

            TrackEvent(featureEventKey.Category, featureEventKey.Action, featureEventKey.Label);
            this.aggregateFeatures[featureEventKey] = true;
        }

        /// <summary>
        /// Buckets a duration in seconds with upper-inclusive bounds: anything up to 5 s, including
        /// under 1 s, gives "1 - 5", and 7.2 s gives "5 - 10".
        /// </summary>
        private string GetUserTimingSecondsLabelValue(TimeSpan time)
        {
            string value;
            if (time.TotalSeconds <= 5)
            {
                value = "1 - 5";
            }
            else if (time.TotalSeconds > 5 && time.TotalSeconds <= 10)
            {
                value = "5 - 10";
            }
            else if (time.TotalSeconds > 10 && time.TotalSeconds <= 60)
            {
                value = "10 - 60";
            }
            else if (time.TotalSeconds > 60 && time.TotalSeconds <= 600)
            {
                value = "60 - 600";
            }
            else if (time.TotalSeconds > 600 && time.TotalSeconds <= 3600)
            {
                value = "600 - 3600";
            }
            else
            {
                value = "3600+";
            }

            return value;
        }

        /// <summary>
        /// Buckets a whole percentage with lower-inclusive bounds: 9 gives "0 - 10%" and 10 gives
        /// "10 - 20%".
        /// </summary>
        private string GetPercentageLabelValue(uint percentage)
        {
            string value;
            if (percentage < 10)
            {
                value = "0 - 10%";
            }
            else if (percentage >= 10 && percentage < 20)
            {
                value = "10 - 20%";
            }
            else if(percentage >= 20 && percentage < 30)
            {
                value = "20 - 30%";
            }
            else if(percentage >= 30 && percentage < 40)
            {
                value = "30 - 40%";
            }
            else if(percentage >= 40 && percentage < 50)
            {
                value = "40 - 50%";
            }
            else if(percentage >= 50 && percentage < 60)
            {
                value = "50 - 60%";
            }
            else if(percentage >= 60 && percentage < 70)
            {
                value = "60 - 70%";
            }
            else if (percentage >= 70 && percentage < 80)
            {
                value = "70 - 80%";
            }
            else if (percentage >= 80 && percentage < 90)
            {
                value = "80 - 90%";
            }
            else
            {
                // Covers 90 up to 100 and any larger value.
                value = "90 - 100%";
            }

            return value;
        }
    }
}
