/*
 * Reads the files of a tachograph smart card into one shared card buffer and hands that buffer to
 * the data parser. ProcessCard is started either by the caller or by the new-card event that Init
 * subscribes to. It creates a fresh client, reads the chip identification files, then selects the
 * Gen1 and the Gen2 application in turn. For each application selected, it reads certificates and
 * the application identification to learn the card type, then calls that type's reader. Every
 * reader goes through ReadCardFile, which gets the expected size range from GetMinMaxForFid and
 * reads a signed file into the client buffer, while OnCardReadStep reports progress with a step
 * counter passed by reference so numbering continues across methods.
 */
using System;
using System.IO;
using System.Linq;

using TachoPlus.Parser;
using TachoPlus.Parser.Nodes;
using TachoPlus.Parser.Nodes.EF;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Logger;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using TachoPlus.Security.Gen2;
using TachoPlus.SmartCardApi;

namespace Tplus.Reader
{
    /// <summary>
    /// Handles one card session at a time. _card is replaced on every ProcessCard call and every
    /// private reader works on that field, so concurrent calls on one instance would share the same
    /// client and buffer.
    /// </summary>
    public class ScardAdapter
    {
        /// <summary>
        /// Created first thing in Init, so it exists before any path that can log, including the
        /// failure to obtain a server.
        /// </summary>
        private Log _log;
        /// <summary>
        /// Either supplied through the first constructor or taken from the library singleton in
        /// Init; stays null when the singleton cannot be obtained.
        /// </summary>
        private SmartcardServer _server;
        /// <summary>
        /// Client for the current ProcessCard call. Its Buffer collects every file read, Gen1 and
        /// Gen2 alike, in read order, and is what the parser consumes.
        /// </summary>
        SmartcardClient _card;

        /// <summary>
        /// Parses the accumulated card buffer and also supplies the scan data read back for the
        /// actuator name, identity number and activity date range.
        /// </summary>
        private DataParser _parser;

        /// <summary>
        /// Byte bounds of a Gen2 certificate. They serve both as the size range for the certificate
        /// FIDs in GetMinMaxForFid and as the capacity of the staging stream in
        /// ReadCertificateGen2IntoCard. Gen1 certificates use a fixed 194 instead.
        /// </summary>
        private const int CertificateGen2MinLength = 204;
        private const int CertificateGen2MaxLength = 341;

        /// <summary>
        /// FIDs whose size range can be found without knowing the card type. GetMinMaxForFid
        /// accepts a null cardType only for these, which are the files read before the card type
        /// has been identified.
        /// </summary>
        private static FID[] WithoutCardType = new[]
        {
            FID.ID_EF_ICC,
            FID.ID_EF_IC,
            FID.CardCertificate,
            FID.CardSignCertificate,
            FID.CardCA_Certificate,
            FID.LinkCertificate,
            FID.ApplicationIdentification
        };

        /// <summary>
        /// Raised with a running step number and a text message at each reading stage. ProcessCard
        /// starts numbering at 10 and reports step 99 on a card access error. Every raise first
        /// checks for subscribers.
        /// </summary>
        public event DelegateUpdateCardReadProgress OnCardReadStep;

        /// <summary>
        /// Receives the actuator name and identity string once a driver or workshop card's
        /// identification file has been parsed. Either value is null when the parser has no scan
        /// data or no current actuator.
        /// </summary>
        public Action<string, string> OnCardNameAndIdStep { get; set; }

        /// <summary>
        /// Card kind used only for size lookups. Its four members take the values 0 to 3 in
        /// declaration order, which the VuConfiguration case in GetMinMaxForFid compares against.
        /// </summary>
        enum CardType { DriverCard, WorkshopCard, ControlCard, CompanyCard }
        /// <summary>
        /// Immutable pair of byte bounds returned by GetMinMaxForFid. A value of -1 in both fields
        /// means no range was assigned for that combination.
        /// </summary>
        struct MinMax
        {
            public readonly int Min;
            public readonly int Max;

            public MinMax(int min, int max)
            {
                this.Min = min;
                this.Max = max;
            }
        }

        /// <summary>
        /// Gives back the minimum and maximum size of the FID for the corresponding card type
        /// </summary>
        static ScardAdapter.MinMax GetMinMaxForFid(FID fid, DataStructureVersion gen, CardType? cardType = null)
        {
            // Both bounds stay -1 for any combination of FID, card type and generation that the
            // switch below does not assign, and are passed on unchanged to the card read.
            int min = -1, max = -1;

            // This guard ensures that cardType has a value in every later case that is not in
            // WithoutCardType, which is why some cases read cardType.Value directly. For example,
            // a call with FID.Places and no type throws here, while FID.ID_EF_IC with no type
            // returns 8..8.
            if (cardType == null && !WithoutCardType.Contains(fid))
                throw new ArgumentNullException("cardType", "CardType can't be null for this FID");

            switch (fid)
            {
                case FID.ID_EF_ICC:
                    min = max = 25;
                    break;

                case FID.ID_EF_IC:
                    min = max = 8;
                    break;

                case FID.CardCA_Certificate:
                case FID.CardSignCertificate:
                case FID.CardCertificate:
                case FID.LinkCertificate:

                    // Gen1 certificates have a single fixed size. Any later generation falls
                    // through to the Gen2 range 204..341.
                    if (gen == DataStructureVersion.Gen1)
                    {
                        min = max = 194;
                        break;
                    }

                    min = CertificateGen2MinLength;
                    max = CertificateGen2MaxLength;
                    break;

                case FID.ApplicationIdentification:
                    // The range depends on card type and generation. A null type, which both
                    // generation readers pass before the type is known, gets 5..19, and that range
                    // covers every typed value below (5, 10, 11, 17 and 19).
                    switch (cardType)
                    {
                        case CardType.DriverCard:
                            if (gen == DataStructureVersion.Gen1)
                                min = max = 10;
                            else
                                min = max = 17;
                            break;

                        case CardType.WorkshopCard:
                            if (gen == DataStructureVersion.Gen1)
                                min = max = 11;
                            else
                                min = max = 19;
                            break;

                        case CardType.ControlCard:
                        case CardType.CompanyCard:
                            min = max = 5;
                            break;

                        // Reached when the application identification is read before the card type
                        // is known.
                        case null:
                            min = 5;
                            max = 19;
                            break;
                    }
                    break;

                // EF_CardEventData
                case FID.DriverCardEventsData:
                    // Driver cards get a range for Gen1 and for Gen2 and a fixed size for any
                    // other generation. Workshop cards get a fixed size per generation. Control
                    // and company cards throw, as they do for most FIDs below.
                    switch (cardType)
                    {
                        case CardType.DriverCard:
                            // For example, a Gen2 driver card gets 1584..3168, while a Gen2V2 card
                            // falls to the else branch and gets 3168..3168.
                            if (gen == DataStructureVersion.Gen1)
                            {
                                min = 864;
                                max = 1728;
                            }
                            else if (gen == DataStructureVersion.Gen2)
                            {
                                min = 1584;
                                max = 3168;
                            }
                            else
                                min = max = 3168;
                            break;

                        case CardType.WorkshopCard:
                            if (gen == DataStructureVersion.Gen1)
                                min = max = 432;
                            else
                                min = max = 792;
                            break;

                        case CardType.ControlCard:
                        case CardType.CompanyCard:
                            throw new ArgumentNullException("cardType",
                                    string.Format("{0} is not available for this FID {1}", fid, cardType));
                    }
                    break;

                // EF_CardFaultData
                case FID.DriverCardFaultData:
                    // Gen1 and Gen2 driver cards share 576..1152 and any other generation gets a
                    // fixed 1152. Workshop cards are 288 in every generation.
                    switch (cardType)
                    {
                        case CardType.DriverCard:
                            if (gen == DataStructureVersion.Gen1 || gen == DataStructureVersion.Gen2)
                            {
                                min = 576;
                                max = 1152;
                            }
                            else
                                min = max = 1152;
                            break;

                        case CardType.WorkshopCard:
                            min = max = 288;
                            break;

                        case CardType.ControlCard:
                        case CardType.CompanyCard:
                            throw new ArgumentNullException("cardType",
                                    string.Format("{0} is not available for this FID {1}", fid, cardType));
                    }
                    break;

                // Unlike the events and faults cases, a generation other than Gen1, Gen2 or Gen2V2
                // assigns nothing here, so both bounds stay -1.
                case FID.DriverCardDriverActivity:
                    switch (cardType)
                    {
                        case CardType.DriverCard:
                            if (gen == DataStructureVersion.Gen1 || gen == DataStructureVersion.Gen2)
                            {
                                min = 5548;
                                max = 13780;
                            }
                            else if (gen == DataStructureVersion.Gen2V2)
                                min = max = 13780;
                            break;

                        case CardType.WorkshopCard:
                            if (gen == DataStructureVersion.Gen1 || gen == DataStructureVersion.Gen2)
                            {
                                min = 202;
                                max = 496;
                            }
                            else if (gen == DataStructureVersion.Gen2V2)
                                min = max = 496;
                            break;

                        case CardType.ControlCard:
                        case CardType.CompanyCard:
                            throw new ArgumentNullException("cardType",
                                    string.Format("{0} is not available for this FID {1}", fid, cardType));
                    }
                    break;

                // VehicleRecords
                case FID.VehiclesUsed:

                    // Vehicle records grow with each generation: a driver card is 2606..6202 on
                    // Gen1, 4034..9602 on Gen2 and fixed at 9602 on Gen2V2.
                    switch (cardType)
                    {
                        case CardType.DriverCard:
                            if (gen == DataStructureVersion.Gen1)
                            {
                                min = 2606;
                                max = 6202;
                            }
                            else if (gen == DataStructureVersion.Gen2)
                            {
                                min = 4034;
                                max = 9602;
                            }
                            else if (gen == DataStructureVersion.Gen2V2)
                                min = max = 9602;
                            break;

                        // The workshop case ends in a plain else, so any generation past Gen2 gets
                        // a fixed 386.
                        case CardType.WorkshopCard:
                            if (gen == DataStructureVersion.Gen1)
                            {
                                min = 126;
                                max = 250;
                            }
                            else if (gen == DataStructureVersion.Gen2)
                            {
                                min = 194;
                                max = 386;
                            }
                            else
                                min = max = 386;
                            break;

                        case CardType.ControlCard:
                        case CardType.CompanyCard:
                            throw new ArgumentNullException("cardType",
                                    string.Format("{0} is not available for this FID {1}", fid, cardType));
                    }
                    break;

                // VehiclePlaces
                case FID.Places:

                    // Places follow the same pattern, for example 841..1121 for a Gen1 driver card
                    // and 61..81 for a Gen1 workshop card.
                    switch (cardType)
                    {
                        case CardType.DriverCard:
                            if (gen == DataStructureVersion.Gen1)
                            {
                                min = 841;
                                max = 1121;
                            }
                            else if (gen == DataStructureVersion.Gen2)
                            {
                                min = 1766;
                                max = 2354;
                            }
                            else if (gen == DataStructureVersion.Gen2V2)
                                min = max = 2354;
                            break;

                        case CardType.WorkshopCard:
                            if (gen == DataStructureVersion.Gen1)
                            {
                                min = 61;
                                max = 81;
                            }
                            else if (gen == DataStructureVersion.Gen2)
                            {
                                min = 128;
                                max = 170;
                            }
                            else if (gen == DataStructureVersion.Gen2V2)
                                min = max = 170;
                            break;

                        case CardType.ControlCard:
                        case CardType.CompanyCard:
                            throw new ArgumentNullException("cardType",
                                    string.Format("{0} is not available for this FID {1}", fid, cardType));
                    }
                    break;

                // CurrentUsage
                case FID.CurrentUsage:
                    // Fixed at 19 bytes for driver and workshop cards in every generation.
                    switch (cardType)
                    {
                        case CardType.DriverCard:
                        case CardType.WorkshopCard:
                            min = max = 19;
                            break;

                        case CardType.ControlCard:
                        case CardType.CompanyCard:
                            throw new ArgumentNullException("cardType",
                                    string.Format("{0} is not available for this FID {1}", fid, cardType));
                    }
                    break;

                // FID.ControlActivity
                case FID.Control_Acitivity_Data:
                    // Fixed at 46 bytes for driver and workshop cards in every generation.
                    switch (cardType)
                    {
                        case CardType.DriverCard:
                        case CardType.WorkshopCard:
                            min = max = 46;
                            break;

                        case CardType.ControlCard:
                        case CardType.CompanyCard:
                            throw new ArgumentNullException("cardType",
                                    string.Format("{0} is not available for this FID {1}", fid, cardType));
                    }
                    break;

                // Only workshop cards carry this file; every other card type throws.
                case FID.Card_Download_Workshop:
                    switch (cardType)
                    {
                        case CardType.WorkshopCard:
                            min = max = 2;
                            break;

                        case CardType.DriverCard:
                        case CardType.ControlCard:
                        case CardType.CompanyCard:
                            throw new ArgumentNullException("cardType",
                                    string.Format("{0} is not available for this FID {1}", fid, cardType));
                    }
                    break;

                // Only driver cards carry this file, which is also the file that
                // UpdateLastDownload writes.
                case FID.Card_Download:
                    switch (cardType)
                    {
                        case CardType.DriverCard:
                            min = max = 4;
                            break;

                        case CardType.WorkshopCard:
                        case CardType.ControlCard:
                        case CardType.CompanyCard:
                            throw new ArgumentNullException("cardType",
                                    string.Format("{0} is not available for this FID {1}", fid, cardType));
                    }
                    break;

                // Calibration exists only on workshop cards. The Gen1 range 9243..26778 widens to
                // 15668..45394 on Gen2.
                case FID.Calibration:
                    switch (cardType)
                    {
                        case CardType.WorkshopCard:
                            if (gen == DataStructureVersion.Gen1)
                            {
                                min = 9243;
                                max = 26778;
                            }
                            else if (gen == DataStructureVersion.Gen2)
                            {
                                min = 15668;
                                max = 45394;
                            }
                            else if (gen == DataStructureVersion.Gen2V2)
                                min = max = 45394;
                            break;

                        case CardType.DriverCard:
                        case CardType.ControlCard:
                        case CardType.CompanyCard:
                            throw new ArgumentNullException("cardType",
                                    string.Format("{0} is not available for this FID {1}", fid, cardType));
                    }
                    break;

                // This comparison uses the enum's numeric order, so Gen2 and any later value get
                // 18..102, while Gen1 keeps -1.
                case FID.Sensor_Installation_Data:
                    switch (cardType)
                    {
                        case CardType.WorkshopCard:
                            if (gen >= DataStructureVersion.Gen2)
                            {
                                min = 18;
                                max = 102;
                            }
                            break;

                        case CardType.DriverCard:
                        case CardType.ControlCard:
                        case CardType.CompanyCard:
                            throw new ArgumentNullException("cardType",
                                    string.Format("{0} is not available for this FID {1}", fid, cardType));
                    }
                    break;

                case FID.Company_Activity_Data:
                    {
                        // cardType.Value cannot throw here, because the guard at the top already
                        // threw for a null type. Any type other than a company card throws.
                        if (cardType.Value == CardType.CompanyCard)
                        {
                            min = 10582;
                            max = 23922;
                        }
                        else
                        {
                            throw new ArgumentNullException("cardType", string.Format("{0} is not available for this FID {1}", fid, cardType));
                        }
                    }
                    break;

                // FID controller Activities
                case FID.ControllerActivityData:
                    {
                        // Same 10582..23922 range as company activity, but only for control cards.
                        if (cardType.Value == CardType.ControlCard)
                        {
                            min = 10582;
                            max = 23922;
                        }
                        else
                        {
                            throw new ArgumentNullException("cardType", string.Format("{0} is not available for this FID {1}", fid, cardType));
                        }
                    }
                    break;

                // Every card type has a fixed size here, so this case never throws for a non-null
                // type; workshop and control cards share 211.
                case FID.Identification:
                    switch (cardType)
                    {
                        case CardType.DriverCard:
                            min = max = 143;
                            break;

                        case CardType.WorkshopCard:
                        case CardType.ControlCard:
                            min = max = 211;
                            break;

                        case CardType.CompanyCard:
                            min = max = 139;
                            break;
                    }
                    break;

                // Driving licence information exists only on driver cards.
                case FID.DrivingLicenceInfo:
                    switch (cardType)
                    {
                        case CardType.DriverCard:
                            min = max = 53;
                            break;

                        case CardType.WorkshopCard:
                        case CardType.ControlCard:
                        case CardType.CompanyCard:
                            throw new ArgumentNullException("cardType",
                                    string.Format("{0} is not available for this FID {1}", fid, cardType));
                    }
                    break;

                // FID.SpecificConditions
                case FID.SpecificConditions:

                    // For example, a Gen2 workshop card gets 12..22 and a Gen1 workshop card a
                    // fixed 10.
                    switch (cardType)
                    {
                        case CardType.DriverCard:
                            if (gen == DataStructureVersion.Gen1)
                                min = max = 280;
                            else if (gen == DataStructureVersion.Gen2)
                            {
                                min = 282;
                                max = 562;
                            }
                            else if (gen == DataStructureVersion.Gen2V2)
                                min = max = 562;
                            break;

                        case CardType.WorkshopCard:
                            if (gen == DataStructureVersion.Gen1)
                                min = max = 10;
                            else if (gen == DataStructureVersion.Gen2)
                            {
                                min = 12;
                                max = 22;
                            }
                            else if (gen == DataStructureVersion.Gen2V2)
                                min = max = 22;
                            break;

                        case CardType.ControlCard:
                        case CardType.CompanyCard:
                            throw new ArgumentNullException("cardType",
                                    string.Format("{0} is not available for this FID {1}", fid, cardType));
                    }
                    break;

                // Only Gen2 and Gen2V2 assign a range, so a Gen1 card keeps -1 for both bounds.
                case FID.VehicleUnitsUsed:
                    switch (cardType)
                    {
                        case CardType.DriverCard:
                            if (gen == DataStructureVersion.Gen2)
                            {
                                min = 842;
                                max = 2002;
                            }
                            else if (gen == DataStructureVersion.Gen2V2)
                                min = max = 2002;
                            break;

                        case CardType.WorkshopCard:
                            if (gen == DataStructureVersion.Gen2)
                            {
                                min = 42;
                                max = 82;
                            }
                            else if (gen == DataStructureVersion.Gen2V2)
                                min = max = 82;
                            break;

                        case CardType.ControlCard:
                        case CardType.CompanyCard:
                            throw new ArgumentNullException("cardType",
                                    string.Format("{0} is not available for this FID {1}", fid, cardType));
                    }
                    break;

                // GNSS places likewise get a range only from Gen2 onward.
                case FID.GnssPlaces:
                    switch (cardType)
                    {
                        case CardType.DriverCard:
                            if (gen == DataStructureVersion.Gen2)
                            {
                                min = 4538;
                                max = 6050;
                            }
                            else if (gen == DataStructureVersion.Gen2V2)
                                min = max = 6050;
                            break;

                        case CardType.WorkshopCard:
                            if (gen == DataStructureVersion.Gen2)
                            {
                                min = 326;
                                max = 434;
                            }
                            else if (gen == DataStructureVersion.Gen2V2)
                                min = max = 434;
                            break;

                        case CardType.ControlCard:
                        case CardType.CompanyCard:
                            throw new ArgumentNullException("cardType",
                                    string.Format("{0} is not available for this FID {1}", fid, cardType));
                    }
                    break;

                // A size is assigned only for Gen2V2; earlier generations keep -1 for every card
                // type.
                case FID.Application_Identification_V2:
                    switch (cardType)
                    {
                        case CardType.DriverCard:
                        case CardType.WorkshopCard:
                            if (gen == DataStructureVersion.Gen2V2)
                                min = max = 10;
                            break;

                        case CardType.ControlCard:
                        case CardType.CompanyCard:
                            if (gen == DataStructureVersion.Gen2V2)
                                min = max = 4;
                            break;
                    }
                    break;

                // Only driver and workshop cards on Gen2V2 get a size. Control and company cards
                // leave the switch with -1 instead of throwing.
                case FID.Places_Authentication:
                    switch (cardType)
                    {
                        case CardType.DriverCard:
                            if (gen == DataStructureVersion.Gen2V2)
                                min = max = 562;
                            break;

                        case CardType.WorkshopCard:
                            if (gen == DataStructureVersion.Gen2V2)
                                min = max = 42;
                            break;
                    }
                    break;

                // Same shape as the case above: Gen2V2 driver cards get 1682 and workshop cards
                // get 122.
                case FID.Gnss_Places_Authentication:
                    switch (cardType)
                    {
                        case CardType.DriverCard:
                            if (gen == DataStructureVersion.Gen2V2)
                                min = max = 1682;
                            break;

                        case CardType.WorkshopCard:
                            if (gen == DataStructureVersion.Gen2V2)
                                min = max = 122;
                            break;
                    }
                    break;

                // Gen2V2 only, with 19042 bytes for driver cards and 70 for workshop cards.
                case FID.Border_Crossings:
                    switch (cardType)
                    {
                        case CardType.DriverCard:
                            if (gen == DataStructureVersion.Gen2V2)
                                min = max = 19042;
                            break;

                        case CardType.WorkshopCard:
                            if (gen == DataStructureVersion.Gen2V2)
                                min = max = 70;
                            break;
                    }
                    break;

                // Gen2V2 only, with 32482 bytes for driver cards and 162 for workshop cards.
                case FID.Load_Unload_Operations:
                    switch (cardType)
                    {
                        case CardType.DriverCard:
                            if (gen == DataStructureVersion.Gen2V2)
                                min = max = 32482;
                            break;

                        case CardType.WorkshopCard:
                            if (gen == DataStructureVersion.Gen2V2)
                                min = max = 162;
                            break;
                    }
                    break;

                // Gen2V2 only, with 1682 bytes for driver cards and 22 for workshop cards.
                case FID.Load_Type_Entries:
                    switch (cardType)
                    {
                        case CardType.DriverCard:
                            if (gen == DataStructureVersion.Gen2V2)
                                min = max = 1682;
                            break;

                        case CardType.WorkshopCard:
                            if (gen == DataStructureVersion.Gen2V2)
                                min = max = 22;
                            break;
                    }
                    break;

                case FID.Calibration_Add_Data:
                    // Only a Gen2V2 workshop card gets 6887; every other combination keeps -1.
                    if (cardType.Value == CardType.WorkshopCard && gen == DataStructureVersion.Gen2V2)
                        min = max = 6887;
                    break;

                case FID.VuConfiguration:
                    // CompanyCard is the last CardType member, so this comparison holds for every
                    // defined card type. In effect only the generation decides whether 3072 is
                    // assigned.
                    if ((int)cardType.Value <= (int)CardType.CompanyCard && gen == DataStructureVersion.Gen2V2)
                        min = max = 3072;
                    break;

                // Unlisted FIDs return -1 for both bounds.
                default:
                    break;
            }


            return new MinMax(min, max);
        }


        /// <summary>
        /// Uses the caller's server. Init then skips the event subscription, so the caller must
        /// call ProcessCard itself.
        /// </summary>
        public ScardAdapter(SmartcardServer server, DataParser parser)
        {
            _server = server;
            _parser = parser;

            Init();
        }

        /// <summary>
        /// Leaves _server null so that Init takes the singleton and subscribes to card insertion,
        /// letting cards be processed as they arrive.
        /// </summary>
        public ScardAdapter(DataParser parser)
        {
            _parser = parser;

            Init();
        }

        private void Init()
        {
            _log = new Log(this);

            // Only reached when no server was supplied; a supplied server skips both the lookup
            // and the subscription.
            if (_server == null)
            {
                _server = SmartcardServer.getInstance();

                // When the singleton is unavailable, the method logs and returns, leaving _server
                // null and no handler attached.
                if (_server == null)
                {
                    _log.Fatal("could not start server. Is Scard32.dll missing?");
                    return;
                }

                // Each new-card event from the handler singleton runs
                // ScardAdapter_ScardNewCardEvent, which calls ProcessCard.
                SmartcardHandler.getInstance().ScardNewCardEvent += new SmartcardNewCardEventHandler(ScardAdapter_ScardNewCardEvent);
            }
        }

        public void ReleaseSmartcardHandler()
        {
            // A delegate built from the same method and instance compares equal to the one added
            // in Init, so this detaches it. If nothing was added, the removal has no effect.
            SmartcardHandler.getInstance().ScardNewCardEvent -= new SmartcardNewCardEventHandler(ScardAdapter_ScardNewCardEvent);
        }

        /// <summary>
        /// Runs one full card read per insertion. On failure it logs and sends an LED control
        /// command to the reader; success only logs.
        /// </summary>
        private void ScardAdapter_ScardNewCardEvent(object sender, SmartcardEventArgs e)
        {
            _log.Info2("Processing Card");
            if (!ProcessCard())
            {
                _log.Error("Error processing Card");
                // inform that we're ready again
                _server.Cmd(_server.MakeCmd(ScCmds.SCARD_LEDCTRL, "10101010"));
            }

            _log.Info2("card processed");
        }

        private bool ParseCardData()
        {
            // Parses everything accumulated so far in the current card buffer.
            return _parser.ReadAndProcess(_card.Buffer);
        }

        /// <summary>
        /// Reads the Gen1 application. It first reads the CA and card certificates with signature
        /// computation skipped, then the application identification with a null skip flag and a
        /// copy captured in a stream. The card type is parsed from that copy, and the method
        /// returns the matching type reader's result, or false when a read fails or the type is
        /// unknown.
        /// </summary>
        private bool ProcessCardGen1(out Nullable<EquipmentType> cardType, ref int cardStep)
        {
            // Assigned first so the out parameter is set on every return path.
            cardType = null;

            if (OnCardReadStep != null) OnCardReadStep(cardStep++, "\nReading CA_Certificate...\n");
            if (!ReadCardFile(_card, FID.CardCA_Certificate, null, true, SecureHashAlgorythmType.None, null, DataStructureVersion.Gen1)) return false;

            if (OnCardReadStep != null) OnCardReadStep(cardStep++, "\nReading Card_Certificate...\n");
            if (!ReadCardFile(_card, FID.CardCertificate, null, true, SecureHashAlgorythmType.None, null, DataStructureVersion.Gen1)) return false;

            if (OnCardReadStep != null) OnCardReadStep(cardStep++, "\nReading Card Type...\n");
            MemoryStream CardIdentificationData = new MemoryStream();
            // No card type is passed, so the size range is 5..19; a raw copy goes into
            // CardIdentificationData as well as the card buffer.
            if (!ReadCardFile(_card, FID.ApplicationIdentification, null, null, SecureHashAlgorythmType.None, 
                CardIdentificationData, DataStructureVersion.Gen1)) return false;
            // The captured stream, not the card buffer, feeds the identification node.
            EF0501ApplicationIdentificationNode identification = IdentifyCard(ref cardStep, CardIdentificationData);
            if (identification == null) return false;

            var typeOfTachographCardId = identification.ApplicationIdentification.TypeOfTachographCardId.ToString();
            cardType = identification.ApplicationIdentification.TypeOfTachographCardId;

            if (OnCardReadStep != null) OnCardReadStep(cardStep++, "TypeOfTachographCardId: " + typeOfTachographCardId);

            // read special data on card type
            switch (identification.ApplicationIdentification.TypeOfTachographCardId)
            {
                case EquipmentType.CompanyCard:
                    // Every Gen1 card-type reader receives Gen1 and no hash algorithm.
                    return ProcessCompanyCard(DataStructureVersion.Gen1, SecureHashAlgorythmType.None, ref cardStep);

                case EquipmentType.ControlCard:
                    return ProcessControlCard(DataStructureVersion.Gen1, SecureHashAlgorythmType.None, ref cardStep);

                case EquipmentType.DriverCard:
                    return ProcessDriverCard(DataStructureVersion.Gen1, SecureHashAlgorythmType.None, ref cardStep);

                case EquipmentType.WorkshopCard:                    
                    return ProcessWorkshopCard(DataStructureVersion.Gen1, SecureHashAlgorythmType.None, ref cardStep);
            }
            return false;
        }

        /// <summary>
        /// Builds the application identification node from the raw stream copy and reports one
        /// step.
        /// </summary>
        private EF0501ApplicationIdentificationNode IdentifyCard(ref int cardStep, MemoryStream data)
        {
            if (OnCardReadStep != null) OnCardReadStep(cardStep++, "\nIdentifiying Card Type...\n");
            EF0501ApplicationIdentificationNode card_osubject = new EF0501ApplicationIdentificationNode(data);
            return card_osubject;
        }



        /// <summary>
        /// Reads a card from start to finish and returns the parser's result on the whole buffer.
        /// It returns false when the first application selection throws, when neither application
        /// could be read, or when an ApplicationException is caught.
        /// </summary>
        public bool ProcessCard()
        {
            // Numbering starts at 10 and every reader continues from this counter, so messages
            // stay in order across both generations.
            int cardStep = 10;

            // A new client means a fresh buffer, so no data from a previous card is mixed into
            // this read.
            _card = new SmartcardClient(_server);
            _server.ResetStatistics();

            try
            {
                if (OnCardReadStep != null) OnCardReadStep(cardStep++, "\nReading Card Identification...\n");
                // The results of these two reads are ignored. Both FIDs are in WithoutCardType, so
                // the null type does not throw.
                this.ReadCardFile(_card, FID.ID_EF_ICC, null, true);
                this.ReadCardFile(_card, FID.ID_EF_IC, null, true);

                // select directory Tacho-SS v46 Card G1 and Tacho-G2
                if (OnCardReadStep != null) OnCardReadStep(cardStep++, "\nSelect Tachograph Dir Gen1...\n");
                var hasProcessedG1 = false;
                Nullable<EquipmentType> cardTypeFromG1 = null;
                var isGen1Selected = false;
                try
                {
                    // An exception from this first selection ends processing with false; a plain
                    // false only skips the Gen1 pass.
                    isGen1Selected = _card.SelectAID(new byte[] { 0xff, 0x54, 0x41, 0x43, 0x48, 0x4f });
                }
                catch (Exception ex)
                {
                    _log.Debug("Card.SelectAID failed, probably an incorrect card or card reader " + ex.Message);
                    return false;
                }

                if (isGen1Selected)
                {
                    hasProcessedG1 = ProcessCardGen1(out cardTypeFromG1, ref cardStep);
                }

                var hasProcessedG2 = false;
                // Gen2 is tried whether or not Gen1 succeeded. Both passes append to the same
                // buffer, so a card with both applications yields both data sets.
                if (_card.SelectAID(new byte[] { 0xff, 0x53, 0x4D, 0x52, 0x44, 0x54 }))
                {
                    if (OnCardReadStep != null) OnCardReadStep(cardStep++, "\nTachograph Dir Gen2 present...\n");
                    hasProcessedG2 = ProcessCardGen2(ref cardStep);
                }

                // Fails only when neither generation produced data; one successful pass is enough
                // to continue.
                if (!hasProcessedG1 && !hasProcessedG2)
                {
                    _log.Error("No Card AID found (GEN1 and GEN2)");
                    return false;
                }

                _log.Info2(_server.ShowStatistics());
                // Parses once more on the combined buffer, after the type readers have run.
                return ParseCardData();
            }
            catch (ApplicationException x)
            {
                // Only ApplicationException reaches here. Other exception types, such as the
                // ArgumentNullException from GetMinMaxForFid, propagate to the caller.
                if (OnCardReadStep != null) OnCardReadStep(99, "Card read error");
                _log.Error("Card access error {0}", x.Message);
                return false;
            }
        }

        /// <summary>
        /// Reads the Gen2 application. The card certificate comes first because its key bit length
        /// selects the hash algorithm passed to every later signed read. The structure version
        /// parsed from the application identification, rather than plain Gen2, then drives the
        /// certificate and type-specific reads.
        /// </summary>
        private bool ProcessCardGen2(ref int cardStep)
        {
            #region ReadCertificates
            if (OnCardReadStep != null) OnCardReadStep(cardStep++, string.Format("\nReading {0} Gen2...\n", FID.CardCertificate));
            // A failed read or a crypto-library parse failure on this certificate aborts the Gen2
            // pass.
            if (!ReadCertificateGen2IntoCard(this._card, FID.CardCertificate, DataStructureVersion.Gen2, out int gen2signAlgoCertificateSize))
                return false;
            // Maps the certificate's key bit length to the hash algorithm used for the remaining
            // reads of this application.
            SecureHashAlgorythmType resultingShaType = SecureHashAlgorythmTypeUtils.GetSecureHashAlgorythmType(gen2signAlgoCertificateSize);

            if (OnCardReadStep != null) OnCardReadStep(cardStep++, string.Format("\nReading {0}  Gen2...\n", FID.CardCA_Certificate));
            if (!ReadCertificateGen2IntoCard(this._card, FID.CardCA_Certificate, DataStructureVersion.Gen2, out _))
                return false;

            if (OnCardReadStep != null) OnCardReadStep(cardStep++, "\nReading Card Type...\n");
            MemoryStream CardIdentificationData = new MemoryStream();
            // Read with the derived hash algorithm, a null skip flag and a raw copy, just like the
            // Gen1 identification.
            if (!ReadCardFile(_card, FID.ApplicationIdentification, null, null, resultingShaType, CardIdentificationData, DataStructureVersion.Gen2)) return false;
            EF0501ApplicationIdentificationNode identification = IdentifyCard(ref cardStep, CardIdentificationData);
            if (identification == null) return false;

            // identification.Gen, the structure version taken from the file, is used for every
            // read from here on.
            if (OnCardReadStep != null) OnCardReadStep(cardStep++, $"TypeOfTachographCardId: {identification.ApplicationIdentification.TypeOfTachographCardId} Structure {identification.Gen}");

            // Only driver and workshop cards have a sign certificate read.
            if (identification.ApplicationIdentification.TypeOfTachographCardId == EquipmentType.DriverCard ||
               identification.ApplicationIdentification.TypeOfTachographCardId == EquipmentType.WorkshopCard)
            {
                if (OnCardReadStep != null) OnCardReadStep(cardStep++, "\nReading CardSignCertificate Gen2...\n");
                if (!ReadCertificateGen2IntoCard(this._card, FID.CardSignCertificate, identification.Gen, out _))
                    return false;
            }
            #endregion

            if (OnCardReadStep != null) OnCardReadStep(cardStep++, "\nReading Link_Certificate Gen2...\n");
            // The result is ignored, so a card without a readable link certificate still goes on
            // to its type-specific reads.
            ReadCertificateGen2IntoCard(_card, FID.LinkCertificate, identification.Gen, out _);

            // read special data on card type
            switch (identification.ApplicationIdentification.TypeOfTachographCardId)
            {
                case EquipmentType.CompanyCard:
                    return ProcessCompanyCard(identification.Gen, resultingShaType, ref cardStep);

                case EquipmentType.ControlCard:
                    return ProcessControlCard(identification.Gen, resultingShaType, ref cardStep);

                case EquipmentType.DriverCard:
                    return ProcessDriverCard(identification.Gen, resultingShaType, ref cardStep);

                case EquipmentType.WorkshopCard:
                    return ProcessWorkshopCard(identification.Gen, resultingShaType, ref cardStep);
            }
            return false;
        }

        /// <summary>
        /// Reads a Gen2 certificate into a staging stream through a temporary client, parses it to
        /// learn its actual byte length and key bit length, then writes a header and that many
        /// bytes into the target card's buffer. It returns the read's result, or false when parsing
        /// fails inside BouncyCastle. Other exceptions are rethrown after cleanup, and
        /// certificateAlgorithmSize is 0 on any failure.
        /// </summary>
        private bool ReadCertificateGen2IntoCard(SmartcardClient card, FID fid, DataStructureVersion gen, out int certificateAlgorithmSize)
        {
            // The temporary client keeps the raw read out of the target buffer; only the parsed
            // certificate is copied across.
            var tmpCardForCertificate = new SmartcardClient(_server);
            var rawCertificate = new MemoryStream(CertificateGen2MaxLength);
            // The stream's length is preset to the 341-byte maximum before the read.
            rawCertificate.SetLength(341);

            var result = ReadCardFile(tmpCardForCertificate, fid, null, true, SecureHashAlgorythmType.None, rawCertificate, gen);

            try
            {
                // Parsing is attempted even when the read returned false, and in that case the
                // method still returns false.
                var gen2Certificate = TachographCertificate.GetInstance(rawCertificate, out int certificateByteSize);
                certificateAlgorithmSize = gen2Certificate.GetBitLength();

                // The header flag is true for any generation but Gen1. certificateByteSize,
                // reported by the certificate parser, is passed as the data length.
                SmartcardClient.WriteFidHeaderAndDataToBuffer(card.Buffer, rawCertificate, (ushort)fid, gen != DataStructureVersion.Gen1, certificateByteSize);
            }
            catch (Exception ex)
            {
                certificateAlgorithmSize = 0;
                // Crypto-library failures are recognised by the exception's Source, and only those
                // turn into a false result.
                if (ex.Source.Equals("BouncyCastle.Crypto"))
                {
                    result = false;
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // Runs on every path, including the rethrow, so neither the staging stream nor the
                // temporary buffer outlives this call.
                rawCertificate.Dispose();
                tmpCardForCertificate.Buffer.Dispose();
            }

            return result;
        }


        Actuator GetScanDataActuator()
        {
            // Returns null when the parser has no scan data or no current actuator.
            var scanData = _parser.GetScanData();
            return scanData?.CurrentActuator;
        }

        /// <summary>
        /// Reads a driver card in this order: identification, vehicles and activity, the Gen1 set,
        /// then the Gen2 and Gen2V2 additions according to generation, then three trailing files
        /// whose failures are ignored. After parsing, it writes the current time to Card_Download,
        /// and a failed write makes the call return false. skipSignature applies only to the Gen2V2
        /// set and the trailing files.
        /// </summary>
        private bool ProcessDriverCard(DataStructureVersion gen, SecureHashAlgorythmType shaType, ref int cardStep, bool skipSignature = false)
        {
            try
            {

                if (!ReadCommonDriverWorkshopCard(_card, CardType.DriverCard, false, shaType, gen, ref cardStep))
                    return false;


                if (OnCardReadStep != null) OnCardReadStep(cardStep++, "\n\nReading EventsData, Places, Control_ActivityData, SpecificConditions...");
                if (!ReadCommonGen1(_card, CardType.DriverCard, false, shaType, gen, ref cardStep))
                    return false;

                // These comparisons use the enum's numeric order, so a Gen2V2 card reads both the
                // Gen2 and the Gen2V2 sets.
                if (gen >= DataStructureVersion.Gen2)
                    if (!ReadCommonGen2V1(_card, CardType.DriverCard, false, shaType, gen, ref cardStep))
                        return false;
                if (gen >= DataStructureVersion.Gen2V2)
                    if (!ReadCommonGen2V2(_card, CardType.DriverCard, skipSignature, shaType, gen, ref cardStep))
                        return false;

                if (OnCardReadStep != null) OnCardReadStep(cardStep++, "\n\nReading CurrentUsage, Card_Download_Driver, Driving_Licence_Info...");
                // The return values of these three reads are ignored.
                ReadCardFile(_card, FID.CurrentUsage, CardType.DriverCard, skipSignature, shaType, null, gen);
                ReadCardFile(_card, FID.Card_Download, CardType.DriverCard, skipSignature, shaType, null, gen);
                ReadCardFile(_card, FID.DrivingLicenceInfo, CardType.DriverCard, skipSignature, shaType, null, gen);


                // Parses before writing to the card, so a parse failure leaves the download time
                // on the card unchanged.
                if (!_parser.ReadAndProcess(_card.Buffer))
                    return false;

                if (OnCardReadStep != null) OnCardReadStep(cardStep++, "\n\tAll FID read");
                _log.Info2(_server.ShowStatistics());
            }
            catch (ApplicationException x)
            {
                _log.Error("Card access error {0}", x.Message);
                return false;
            }

            // This call sits outside the try, so an ApplicationException from the write is not
            // caught by this method.
            if (!UpdateLastDownload(_card))
            {
                _log.Error("Could not update last Download time");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads a control card: identification with signature computation skipped, controller
        /// activity with a null skip flag and, for Gen2V2, the second application identification,
        /// whose result is ignored.
        /// </summary>
        private bool ProcessControlCard(DataStructureVersion gen, SecureHashAlgorythmType shaType, ref int cardStep)
        {
            try
            {
                if (gen >= DataStructureVersion.Gen1)
                {
                    if (OnCardReadStep != null) OnCardReadStep(cardStep++, "\nReading Control Card ID...\n");
                    if (!ReadCardFile(_card, FID.Identification, CardType.ControlCard, true, shaType, null, gen))
                        return false;
                }
                if (OnCardReadStep != null) OnCardReadStep(cardStep++, "\n\nReading Controller Activity FID's...");
                // The named argument lets the null skip flag sit between positional arguments.
                if (!ReadCardFile(_card, FID.ControllerActivityData, CardType.ControlCard, skipSignatureComputation: null, shaType, null, gen))
                    return false;

                if (gen >= DataStructureVersion.Gen2V2)
                    ReadCardFile(_card, FID.Application_Identification_V2, CardType.ControlCard, skipSignatureComputation: false, shaType, null, gen);

                if (OnCardReadStep != null) OnCardReadStep(cardStep++, "\n\tAll FID read");
                _log.Info2(_server.ShowStatistics());

            }
            catch (ApplicationException x)
            {
                _log.Error("Card access error {0}", x.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads a workshop card in the driver card's order up to the Gen1 set, then the Gen2 and
        /// Gen2V2 additions plus Calibration_Add_Data on Gen2V2. Unlike ProcessDriverCard, it
        /// neither parses at the end nor writes a download time.
        /// </summary>
        private bool ProcessWorkshopCard(DataStructureVersion gen, SecureHashAlgorythmType shaType, ref int cardStep)
        {
            try
            {

                if (!ReadCommonDriverWorkshopCard(_card, CardType.WorkshopCard, false, shaType, gen, ref cardStep))
                    return false;

                if (!ReadCommonGen1(_card, CardType.WorkshopCard, false, shaType, gen, ref cardStep))
                    return false;

                if (gen >= DataStructureVersion.Gen2)
                {
                    if (!ReadCommonGen2V1(_card, CardType.WorkshopCard, false, shaType, gen, ref cardStep))
                        return false;

                    if (!ReadCardFile(_card, FID.VehicleUnitsUsed, CardType.WorkshopCard, false, shaType, null, gen))
                        return false;

                    if (!ReadCardFile(_card, FID.GnssPlaces, CardType.WorkshopCard, false, shaType, null, gen))
                        return false;
                }

                if (gen >= DataStructureVersion.Gen2V2)
                {
                    if (!ReadCommonGen2V2(_card, CardType.WorkshopCard, false, shaType, gen, ref cardStep))
                        return false;

                    if (!ReadCardFile(_card, FID.Calibration_Add_Data, CardType.WorkshopCard, false, shaType, null, gen))
                        return false;

                }

                // The results of these four reads are ignored; on Gen1, Sensor_Installation_Data
                // is read with -1 bounds.
                if (OnCardReadStep != null) OnCardReadStep(cardStep++, "\n\nReading CurrentUsage, Card_Download_Workshop, Calibration, Sensor_Installation_Data...");
                ReadCardFile(_card, FID.CurrentUsage, CardType.WorkshopCard, false, shaType, null, gen);
                ReadCardFile(_card, FID.Card_Download_Workshop, CardType.WorkshopCard, false, shaType, null, gen);
                ReadCardFile(_card, FID.Calibration, CardType.WorkshopCard, false, shaType, null, gen);
                ReadCardFile(_card, FID.Sensor_Installation_Data, CardType.WorkshopCard, false, shaType, null, gen);

                if (OnCardReadStep != null) OnCardReadStep(cardStep++, "\n\tAll FID read");
                _log.Info2(_server.ShowStatistics());

            }
            catch (ApplicationException x)
            {
                _log.Error("Card access error {0}", x.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads a company card: identification only from Gen2 onward, then company activity, plus
        /// the second application identification on Gen2V2.
        /// </summary>
        private bool ProcessCompanyCard(DataStructureVersion gen, SecureHashAlgorythmType shaType, ref int cardStep)
        {
            try
            {
                if(gen >= DataStructureVersion.Gen2)
                {
                    if (OnCardReadStep != null) OnCardReadStep(cardStep++, "\nReading Company Card ID...\n");
                    if (!ReadCardFile(_card, FID.Identification, CardType.CompanyCard, true, shaType, null, gen))
                        return false;
                }

                // Signature computation is skipped for Gen2 and later and performed for Gen1.
                var skipSignatureComputation = (gen >= DataStructureVersion.Gen2);
                if (OnCardReadStep != null) OnCardReadStep(cardStep++, "\n\nReading Company Activity FID's...");
                if (!ReadCardFile(_card, FID.Company_Activity_Data, CardType.CompanyCard, skipSignatureComputation, shaType, null, gen))
                    return false;

                if (gen >= DataStructureVersion.Gen2V2)
                {
                    if (!ReadCardFile(_card, FID.Application_Identification_V2, CardType.CompanyCard, false, shaType, null, gen))
                        return false;
                }


                if (OnCardReadStep != null) OnCardReadStep(cardStep++, "\n\tAll FID read");
                _log.Info2(_server.ShowStatistics());
            }
            catch (ApplicationException x)
            {
                _log.Error("Card access error {0}", x.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads the common files for either driver or workshop card
        /// </summary>
        bool ReadCommonDriverWorkshopCard(SmartcardClient card, CardType cardType, bool skipSignature, SecureHashAlgorythmType shaType, 
            DataStructureVersion gen, ref int cardStep)
        {
            // Identification is read first and parsed at once, so the actuator details are
            // available for the two notifications below.
            if (OnCardReadStep != null) OnCardReadStep(cardStep++, "\nReading Card ID...\n");
            if (!ReadCardFile(card, FID.Identification, cardType, skipSignature, shaType, null, gen)) return false;
            if (!_parser.ReadAndProcess(_card.Buffer)) return false;

            var actuator = GetScanDataActuator();
            if (OnCardReadStep != null)
            {
               OnCardReadStep(cardStep++,
                    "\n\tActuatorName: " + actuator?.Name + " \tActuatorIdHex: " +
                    (actuator?.IdentityNumber != null ? BitConverter.ToString(actuator.IdentityNumber) : string.Empty));
            }

            // Raised even when no actuator was found, in which case both arguments are null.
            OnCardNameAndIdStep?.Invoke(actuator?.Name, actuator?.IdentityNumberStr);

            if (OnCardReadStep != null) OnCardReadStep(cardStep++, "\n\nReading Vehicles FID's...");
            if (!ReadCardFile(card, FID.VehiclesUsed, cardType, skipSignature, shaType, null, gen)) return false;

            if (OnCardReadStep != null) OnCardReadStep(cardStep++, "\n\nReading Driver Activity FID's...");
            if (!ReadCardFile(card, FID.DriverCardDriverActivity, cardType, skipSignature, shaType, null, gen)) return false;

            // Parsed again after the activity file, so the scan data can report the activity date
            // range.
            if (!_parser.ReadAndProcess(card.Buffer)) return false;
            if (OnCardReadStep != null) OnCardReadStep(cardStep++, "\n\tActivity Date Range: " + _parser.GetScanData().GetDateRange());

            return true;
        }


        /// <summary>
        /// Reads five files in fixed order, stopping at the first failure, and reports only one
        /// progress step for the whole batch.
        /// </summary>
        bool ReadCommonGen1(SmartcardClient card, CardType cardType, bool skipSignature, SecureHashAlgorythmType shaType
            , DataStructureVersion gen, ref int cardStep)
        {
            if (OnCardReadStep != null) OnCardReadStep(cardStep++, "\n\nReading Driver Events_Data, Faults_Data, Places, Control_Activity_Data, Specific_Conditions");
            if (!ReadCardFile(card, FID.DriverCardEventsData, cardType, skipSignature, shaType, null, gen)) return false;
            if (!ReadCardFile(card, FID.DriverCardFaultData, cardType, skipSignature, shaType, null, gen)) return false;
            if (!ReadCardFile(card, FID.Places, cardType, skipSignature, shaType, null, gen)) return false;
            if (!ReadCardFile(card, FID.Control_Acitivity_Data, cardType, skipSignature, shaType, null, gen)) return false;
            if (!ReadCardFile(card, FID.SpecificConditions, cardType, skipSignature, shaType, null, gen)) return false;

            return true;
        }

        /// <summary>
        /// Reads the two Gen2 files without reporting a progress step; cardStep is not changed
        /// here.
        /// </summary>
        bool ReadCommonGen2V1(SmartcardClient card, CardType cardType, bool skipSignature, SecureHashAlgorythmType shaType
            , DataStructureVersion gen, ref int cardStep)
        {
            if (!ReadCardFile(card, FID.VehicleUnitsUsed, cardType, skipSignature, shaType, null, gen)) return false;
            if (!ReadCardFile(card, FID.GnssPlaces, cardType, skipSignature, shaType, null, gen)) return false;

            return true;
        }

        /// <summary>
        /// Reads the six Gen2V2 files in order, each preceded by a step, and the first failure
        /// stops the rest.
        /// </summary>
        bool ReadCommonGen2V2(SmartcardClient card, CardType cardType, bool skipSignature, SecureHashAlgorythmType shaType,
            DataStructureVersion gen, ref int cardStep)
        {
            if (OnCardReadStep != null) OnCardReadStep(cardStep++, "\n\nReading Gen2V2 Application_Identification_V2...");
            if (!ReadCardFile(card, FID.Application_Identification_V2, cardType, skipSignature, shaType, null, gen)) return false;

            if (OnCardReadStep != null) OnCardReadStep(cardStep++, "\n\nReading Gen2V2 Places_Authentication...");
            if (!ReadCardFile(card, FID.Places_Authentication, cardType, skipSignature, shaType, null, gen)) return false;

            if (OnCardReadStep != null) OnCardReadStep(cardStep++, "\n\nReading Gen2V2 GNSS_Places_Authentication...");
            if (!ReadCardFile(card, FID.Gnss_Places_Authentication, cardType, skipSignature, shaType, null, gen)) return false;

            if (OnCardReadStep != null) OnCardReadStep(cardStep++, "\n\nReading Border_Crossings...");
            if (!ReadCardFile(card, FID.Border_Crossings, cardType, skipSignature, shaType, null, gen)) return false;

            if (OnCardReadStep != null) OnCardReadStep(cardStep++, "\n\nReading Load_Type_Entries...");
            if (!ReadCardFile(card, FID.Load_Type_Entries, cardType, skipSignature, shaType, null, gen)) return false;

            if (OnCardReadStep != null) OnCardReadStep(cardStep++, "\n\nReading Load_Unload_Operations...");
            if (!ReadCardFile(card, FID.Load_Unload_Operations, cardType, skipSignature, shaType, null, gen)) return false;

            return true;
        }

        /// <summary>
        /// Read the FID on the card and fills the buffer within returning a bool value to know if the read is successful or not.
        /// </summary>
        /// <param name="cardclient">The card client that will read the card and hold an output buffer.</param>
        /// <param name="fid">The fid from the pipe to read.</param>
        /// <param name="cardType">The card type to read from.</param>
        /// <param name="gen">The generation structure of the card.</param>
        /// <param name="skipSignatureComputation">Skip the verification of the signature on the message.</param>
        /// <param name="shaType">Hash type of the pipe.</param>
        /// <param name="rawDataStream">Stream to write to and return output of the EF read.</param>
        bool ReadCardFile(SmartcardClient cardclient, FID fid, CardType? cardType, bool? skipSignatureComputation = false,
            SecureHashAlgorythmType shaType = SecureHashAlgorythmType.None, MemoryStream rawDataStream = null, DataStructureVersion gen = DataStructureVersion.Gen1)
        {
            // Narrows the FID's enum value to the 16-bit file identifier the static overload
            // takes.
            var fidToRead = (ushort)(int)fid;

            // Can throw ArgumentNullException before any card access, and the try in the static
            // overload does not cover it.
            MinMax minMax = GetMinMaxForFid(fid, gen, cardType);

            // Bounds of -1 for unlisted combinations are passed through unchanged.
            return ReadCardFile(cardclient, fidToRead, minMax.Min, minMax.Max, skipSignatureComputation, shaType, rawDataStream, gen, _log);
        }

        /// <summary>
        /// Read the FID on the card and fills the buffer within returning a bool value to know if the read is successful or not.
        /// </summary>
        /// <param name="cardclient">The card client that will read the card and hold an output buffer.</param>
        /// <param name="fid">The fid from the pipe to read.</param>
        /// <param name="minsize">minimum size of the read.</param>
        /// <param name="maxsize">maximum size of the read.</param>
        /// <param name="gen">The generation structure of the card.</param>
        /// <param name="skipSignatureComputation">Skip the verification of the signature on the message.</param>
        /// <param name="shaType">Hash type of the pipe.</param>
        /// <param name="rawDataStream">Stream to write to and return output of the EF read.</param>
        /// <param name="log">The log object to log the read-reads.</param>
        static bool ReadCardFile(SmartcardClient cardclient, ushort fid, int minsize, int maxsize, 
            bool? skipSignatureComputation = false, SecureHashAlgorythmType shaType = SecureHashAlgorythmType.None, 
            MemoryStream rawDataStream = null, DataStructureVersion gen = DataStructureVersion.Gen1
            , Log log = null)
        {           
            // Every exception, of any type, becomes false, so callers see only success or failure.
            try
            {
                // The flag after the skip argument is true for every generation except Gen1; the
                // returned size is used only for logging.
                int size = cardclient.ReadFileSigned(fid, cardclient.Buffer, minsize, maxsize, 
                    skipSignatureComputation, gen != DataStructureVersion.Gen1, shaType, true, rawDataStream);
                
                // The FID is printed as hex, right-aligned in four characters, so 418 (0x1A2)
                // shows as " 1A2".
                log?.Info2("Loaded FID {0,4:X} returned size {1}", fid, size);
                return true;
            }
            catch
            {
                log?.Error("Error reading FID {0,4:X}", fid);
                return false;
            }
        }

        /// <summary>
        /// Update the download time in card
        /// </summary>
        /// <param name="cardclient"></param>
        /// <returns></returns>
        public static bool UpdateLastDownload(SmartcardClient cardclient)
        {
            // Local time is converted to UTC before encoding.
            TimeReal now = new TimeReal(DateTime.Now.ToUniversalTime());
            // Writes the encoded time to the Card_Download file and returns the write's result.
            return cardclient.WriteFile((ushort)FID.Card_Download, now.Native);
        }
    }
}
