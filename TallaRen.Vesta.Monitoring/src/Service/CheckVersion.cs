using TallaRen.Vesta.Monitoring.View;
using Microsoft.Extensions.Configuration;
using NLog;
using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Xml.Linq;

namespace TallaRen.Vesta.Monitoring.Service
{
    /// <summary>
    /// Start-up check for a newer release of the program.
    /// </summary>
    public static class CheckVersion
    {
        /// <summary>
        /// Setting in appsettings.json (next to the executable) that names the release
        /// information: a file path or an http(s) address of an XML element such as
        /// &lt;update version="1.2.0.0" display="3.1" ic="2.0" central="4.5" /&gt;.
        /// </summary>
        public const string SettingName = "UpdatesInfo";

        /// <summary>
        /// Shows NewVersionMessage when the published version is newer than this build's. With no
        /// setting, an unreadable answer or no newer version it returns without showing anything.
        /// </summary>
        public static void CheckUpdates()
        {
            try
            {
                var location = new ConfigurationBuilder()
                    .AddJsonFile(Path.Combine(AppContext.BaseDirectory, "appsettings.json"), optional: true)
                    .Build()[SettingName];

                if (string.IsNullOrWhiteSpace(location))
                    return;

                var info = Load(location);
                var current = Assembly.GetEntryAssembly()?.GetName().Version;

                if (!Version.TryParse(info.Attribute("version")?.Value, out var latest) || current == null || latest <= current)
                    return;

                new NewVersionMessage((latest.ToString(),
                    info.Attribute("display")?.Value ?? string.Empty,
                    info.Attribute("ic")?.Value ?? string.Empty,
                    info.Attribute("central")?.Value ?? string.Empty)).ShowDialog();
            }
            catch (Exception e)
            {
                LogManager.GetCurrentClassLogger().Warn(e.Message);
            }
        }

        private static XElement Load(string location)
        {
            if (Uri.TryCreate(location, UriKind.Absolute, out var uri) &&
                (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
                return XElement.Parse(client.GetStringAsync(uri).GetAwaiter().GetResult());
            }

            return XElement.Load(location);
        }
    }
}
