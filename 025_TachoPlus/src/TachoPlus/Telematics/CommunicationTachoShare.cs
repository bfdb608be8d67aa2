/*
 * Fetches tachograph files through a TachoShare service that authenticates with an OAuth-style
 * refresh token. The constructor turns the settings into connection settings and creates the
 * service once; GetData then refreshes the token, copies the new refresh token back into the
 * settings, and starts the download of files for the given vehicles and drivers.
 */
using System;
using System.Collections.Generic;
using TachoPlus.Telematics.Settings;
using GaltaFen.DataContract.TachoGroups;
using global::Telematics.TachoShare;
using System.Threading.Tasks;

namespace TachoPlus.Telematics
{
    public class CommunicationTachoShare
    {
        private DradeVik.Tplus.Logger.Log _log;

        public SettingTachoShare Settings { get; set; }

        TachoShareService _tachoShareService { get; set; }


        public CommunicationTachoShare(TachoPlus.Telematics.Settings.SettingTachoShare settings, DradeVik.Tplus.Logger.Log log)
        {
            Settings = settings;
            _log = log;
            // The refresh token from settings is the only credential carried over; authorization
            // and token endpoints are resolved against AuthUrl.
            var connectionSettings = new ConnectionSettings()
            {
                AuthServer = settings.AuthUrl,
                ClientId = "YOUR_CLIENT_ID",
                ClientSecret = "YOUR_CLIENT_SECRET",
                TachoShareUrl = new Uri(settings.BaseUrl),
                TokenPath = "/token",
                AuthorizePath = "/auth",
                Scope = "offline_access",
                Token = new Token() { RefreshToken = settings.RefreshToken }
            };


            _tachoShareService = new TachoShareService(connectionSettings, _log);
        }


        /// <summary>
        /// Download files
        /// </summary>
        /// <param name="saveDirectory"></param>
        /// <param name="vehiclesInfo"></param>
        /// <param name="driversInfo"></param>
        /// <returns></returns>
        /// <exception cref="TokenNotPresentException"></exception>
        public async Task GetData(string saveDirectory, List<TelematicsWebfleetVehicle> vehiclesInfo, List<TelematicsWebfleetDriver> driversInfo)
        {
            try
            {
                var tryTokenResult = await _tachoShareService.RefreshToken();
                // Storing the refreshed token lets the next run use it; a null result keeps the
                // previous one.
                if (tryTokenResult != null) Settings.RefreshToken = tryTokenResult.RefreshToken;

                await _tachoShareService.StartDownload(saveDirectory, vehiclesInfo, driversInfo);
            }
            catch (TokenNotPresentException)
            {
                // Rethrown with a message that tells the user to authorize in the config.
                throw new TokenNotPresentException("No token present, please authorize in the config ");
            }
        }
    }
}
