/*
 * Sends hits to a collection endpoint. Initialize creates the shared TrackerState, and the Set
 * methods fill it. TrackHitAsync builds one form-encoded body per hit from that state plus the
 * hit's own pairs, then posts it. Initialize must run before any other method, since they all
 * dereference the state it creates. Hits can change the state too, as screen views do, and each
 * build consumes a pending session-control value, so call order shapes what later hits carry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net.Http;
using System.Threading.Tasks;

namespace Solridex.Diagnostics.GoogleAnalytics
{
    public class Tracker
    {
        /// <summary>
        /// Address hits are posted to; a setting may point it elsewhere (e.g. a local listener).
        /// </summary>
        public Uri CollectUri { get; set; } = new Uri("https://www.google-analytics.com/collect");
        private readonly Uri DEBUG_COLLECT_URI = new Uri("https://www.google-analytics.com/debug/collect");
        private readonly Uri BATCH_URI = new Uri("https://www.google-analytics.com/batch");
        private readonly Uri DEBUG_BATCH_URI = new Uri("https://www.google-analytics.com/debug/batch");

        /// <summary>
        /// Null until Initialize runs; calling a Set method or TrackHitAsync before it throws a
        /// NullReferenceException.
        /// </summary>
        private TrackerState state;

        public void Initialize(string trackerId, string osVersion = null)
        {
            // Initialize replaces the whole state, so calling it again discards any user, app,
            // campaign, system and screen values set earlier.
            state = new TrackerState();
            state.TrackerId = trackerId;
            // With no osVersion given, the runtime's OS description fills the parentheses of the
            // user agent, which is sent as ua.
            state.UserAgent = $"Mozilla/5.0 ({osVersion ?? Environment.OSVersion.ToString()}) SolridexAnalytics/4.1";
        }

        public void SetUser(string clientId, string userId = null)
        {
            // Marks a pending session start, which Build sends as sc=start on the next hit only.
            state.SessionControl = "start";
            state.ClientId = clientId;
            state.UserId = userId;
        }

        public void SetApplication(string appName, string appId = null, string appVersion = null)
        {
            state.AppName = appName;
            state.AppId = appId;
            state.AppVersion = appVersion;
        }

        public void SetCampaign(string name, string source, string medium, string keyword = null, string content = null, string id = null)
        {
            state.CampaignName = name;
            state.CampaignSource = source;
            state.CampaignMedium = medium;
            state.CampaignKeyword = keyword;
            state.CampaignContent = content;
            state.CampaignId = id;
        }

        public void SetSystemInfo(Size? screenResolution, string userLanguage = "en-US")
        {
            // A null resolution leaves sr out of later hits. The language defaults to en-US, and
            // an empty one leaves ul out.
            state.ScreenResolution = screenResolution;
            state.UserLanguage = userLanguage;
        }

        /// <summary>
        /// Creates a new HttpClient for each hit, disposed with its response, and reads the
        /// response body without checking its status.
        /// </summary>
        public async Task TrackHitAsync(IHit hit)
        {
            // The body is built before the client exists, so any state change made during building
            // stays in effect even if the post fails.
            var s = await Build(hit);
            using var httpClient = new HttpClient();
            using var content = new StringContent(s);
            // Network failures surface to the caller as exceptions from PostAsync.
            using var httpResponse = await httpClient.PostAsync(CollectUri, content);
            await httpResponse.Content.ReadAsStringAsync();
        }

        private async Task<string> Build(IHit hit)
        {
            // The hit's pairs are requested first, so state changes it makes, such as a screen
            // view's name and view port, already appear in this same hit.
            var hitParameters = hit.GetParameters(state);
            var parameters = new List<KeyValuePair<string, string>>();

            // v, t and tid are always added, tid even when null, and they lead the body in this
            // order.
            parameters.AddRequiredParameter("v", "1");
            parameters.AddRequiredParameter("t", hit.HitType);
            parameters.AddRequiredParameter("tid", state.TrackerId);

            // sc is read here, before the reset below, so only the hit that follows SetUser
            // carries sc=start.
            parameters.AddOptionalParameter("sc", state.SessionControl);
            parameters.AddOptionalParameter("cid", state.ClientId);
            parameters.AddOptionalParameter("uid", state.UserId);

            parameters.AddOptionalParameter("cn", state.CampaignName);
            parameters.AddOptionalParameter("cs", state.CampaignSource);
            parameters.AddOptionalParameter("cm", state.CampaignMedium);
            parameters.AddOptionalParameter("ck", state.CampaignKeyword);
            parameters.AddOptionalParameter("cc", state.CampaignContent);
            parameters.AddOptionalParameter("ci", state.CampaignId);

            parameters.AddOptionalParameter("an", state.AppName);
            parameters.AddOptionalParameter("av", state.AppVersion);

            // Sizes are written as WxH only when set, for example sr=1920x1080.
            parameters.AddOptionalParameter("sr", state.ScreenResolution, i => i.GetParameterString());
            parameters.AddOptionalParameter("vp", state.ViewPort, i => i.GetParameterString());

            parameters.AddOptionalParameter("ul", state.UserLanguage);
            parameters.AddOptionalParameter("ua", state.UserAgent);
            parameters.AddOptionalParameter("cd", state.ScreenName);

            // A pending end becomes a start for the next hit; any other value, including start, is
            // cleared so that it is sent only once.
            if (state.SessionControl == "end")
            {
                state.SessionControl = "start";
            }
            else
            {
                state.SessionControl = null;
            }

            // Hit-specific pairs come after all the common ones.
            parameters.AddRange(hitParameters);

            // FormUrlEncodedContent escapes keys and values and joins them as key=value pairs
            // separated by &, giving for example v=1&t=event&...
            var content = new FormUrlEncodedContent(parameters);
            var s = await content.ReadAsStringAsync();

            return s;
        }
    }
}
