/*
 * Talks to two Spedion SOAP services with the configured credentials. GetDriverLicenceCheckList
 * reads unread messages and keeps those of the licence-control form. From each kept message it
 * pulls every "tagid" text attachment that has a timestamp into a record with the message's driver
 * details, then marks those messages read. GetData pulls batches of files for the company card
 * group, saves each one, and marks each batch read. Both skip the marking in test mode, so the
 * same items can be fetched again.
 */
using DradeVik.Tplus.Logger;
using DradeVik.Tplus.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using TachoPlus.Telematics.Settings;
using TachoPlus.Telematics.Spedion;
using TachoPlus.Telematics.SpedionMessageService;

namespace TachoPlus.Telematics
{
    public class CommunicationSpedion
    {
        /// <summary>
        /// The values are compared with a message's Form number. Only DriverLicenceControl is
        /// checked below.
        /// </summary>
        public enum SpedionMessageForm
        {
            DriverLicenceControl = 1832,
            DriverCardControl = 1834
        }

        public SettingSpedion Settings { get; set; }

        private Log _log { get; set; }

        public CommunicationSpedion(SettingSpedion settings, Log log)
        {
            Settings = settings;
            _log = log;
        }

        public List<SpedionDriverLicenceControl> GetDriverLicenceCheckList(bool testMode = false)
        {
            var list = new List<SpedionDriverLicenceControl>();

            // The string names the endpoint configuration the client is built from. A new client
            // is created and disposed on each call.
            using (var c = new MessageServiceSoapClient("SpedionMessageServiceSoap12"))
            {
                c.ClientCredentials.UserName.UserName = Settings.Username;
                c.ClientCredentials.UserName.Password = Settings.Password;

                // When the count is zero, no messages are fetched and an empty list is returned.
                var ml_count = c.GetMessageCount();

                if (ml_count > 0)
                {
                    Result result;
                    var spedionMessages = c.GetUnreadMessage(out result);

                    // On an error result the list is still empty and nothing is marked read.
                    if (result.Code != ResultCode.OkCode)
                    {
                        _log?.Error($"Spedion error GetMessages: code {result.Code}, {result.Description} error code {result.ErrorCode}, {result.ErrorDesc} ");
                        return list;
                    }

                    // IDs of the licence-control messages that will be marked read.
                    var ml = new List<decimal>();

                    foreach (var spedionMessage in spedionMessages)
                    {
                        // dobimo sporočila, ki so poslana iz FSK preko RFID pisalnika na lokaciji, ki preverja veljavnost voznikove vozniške kartice
                        if (spedionMessage.Form == (int)SpedionMessageForm.DriverLicenceControl)
                        {
                            // The message ID is added even when no "tagid" attachment or timestamp
                            // is found, so such messages are also marked read. Messages of other
                            // forms stay unread.
                            if (spedionMessage.Attachment?.Text?.Length > 0)
                            {
                                // gremo po vseh tekstovnih opisih tega sporočila
                                foreach (var textAttachment in spedionMessage.Attachment?.Text)
                                {
                                    // informacijo, ki nas zanima je "TagID"
                                    if (textAttachment.Name.ToLower() == "tagid")
                                    {
                                        // Attachments without a timestamp produce no record.
                                        if (textAttachment.MetaData.TimestampUtc != null)
                                        {
                                            var c1 = new SpedionDriverLicenceControl
                                            {
                                                TimestampUtc = textAttachment.MetaData.TimestampUtc.Value,
                                                RFID = textAttachment.Value
                                            };

                                            // Without a driver, the card id and names keep their
                                            // defaults.
                                            if (spedionMessage.Driver != null)
                                            {
                                                c1.DriverCardId = spedionMessage.Driver.DriverCardId;
                                                c1.DriverFirstName = spedionMessage.Driver.FirstName;
                                                c1.DriverLastName = spedionMessage.Driver.LastName;
                                            }

                                            list.Add(c1);
                                        }
                                    }
                                }
                            }
                            ml.Add(spedionMessage.MessageID);
                        }
                    }

                    // In test mode the read state is left untouched, so the same messages stay
                    // unread for the next call.
                    if (!testMode && ml.Count > 0)
                    {
                        var marr = ml.ToArray();
                        result = c.SetListOfMessageAsRead(marr);

                        if (result.Code != ResultCode.OkCode)
                        {
                            _log?.Error($"Spedion FSK: error SetListOfMessageAsRead. error code {result.ErrorCode} {result.ErrorDesc}, {result.Description}");
                            // The records built so far are still returned even though marking
                            // failed.
                            return list;
                        }
                    }
                }
            }
            return list;
        }

        // returns the downloaded count
        public int GetData(DirectoryInfo fileSourceDirInfo, bool testMode = false)
        {
            // i counts saved files and is the return value.
            int i = 0;

            using (var c = new DTCODownloadServiceSoapClient("DTCODownloadServiceSoap12"))
            {
                c.ClientCredentials.UserName.UserName = Settings.Username;
                c.ClientCredentials.UserName.Password = Settings.Password;

                // The count is read once, so files arriving during the loop do not raise the
                // limit.
                int i_files_size = c.GetAvailableAllFilesCount(Settings.CompanyCardGroupName, true);

                // The loop ends when i reaches the initial count or a batch comes back empty. i
                // can pass the count if the last batch is larger than what was left.
                while (i < i_files_size)
                {
                    var files = c.GetAllDTCOFiles(Settings.CompanyCardGroupName, true, DTCOFileNameByCountry.EU);
                    if (!files.Any())
                        break;
                    foreach (var file in files)
                    {
                        // No timestamp is passed, unlike the Scania download.
                        FileUtils.SaveFile(file.Data, GetLeafFileName(file.Filename), null, fileSourceDirInfo);
                        i++;
                    }
                    // Marking happens only after the whole batch is saved. In test mode nothing is
                    // marked, so the loop stops only through the count or an empty batch.
                    if (!testMode)
                    {
                        var idList = files.Select(x => x.Id).ToArray();
                        c.SetFileStatusAsRead(idList);
                    }
                }
            }

            _log?.Info($"Spedion: total Files downloaded {i}");
            return i;
        }

        /// <summary>
        /// Same leaf-name rule as in CommunicationScania: for example, "dir/sub\\f.ddd" gives
        /// "f.ddd".
        /// </summary>
        private static string GetLeafFileName(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                return fileName;
            return fileName.Substring(fileName.LastIndexOfAny(new[] { '/', '\\', ':' }) + 1);
        }
    }
}
