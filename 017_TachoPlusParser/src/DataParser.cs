/*
 * Turns a tachograph download held in a byte buffer into a tree of BsNode objects and then into
 * ScanData. Bytes come in through a constructor, ReadAndProcess or Append; ProcessData parses them
 * through ReadBuffer and Init, and on a parse error it may truncate the buffer to the last valid
 * node and re-parse before throwing. Buffer, _treeroot, ValidateInfo and IsTreeRootValid are
 * shared state, so GetTreeRoot and AddPostParsingDetails give results only after ProcessData has
 * marked the tree valid. The constructors only load bytes and do not parse. The static helpers
 * filter, flatten, describe and export a node tree by reflection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DradeVik.Resources;
using DradeVik.Tplus;
using DradeVik.Tplus.Exceptions;
using DradeVik.Tplus.Entities;

using TachoPlus.Parser.Nodes;
using TachoPlus.Parser.Nodes.TREP;
using GaltaFen.DataContract;
using GaltaFen.DataContract.Settings;

namespace TachoPlus.Parser
{
    public class DataParser
    {
        public const int PARSE_VERSION = 6;

        /// <summary>
        /// Incomplete V4 proceeded using V5 of the parser
        /// </summary>
        public const int PARSE_INCOMPLETE_VERSION = 5;

        /// <summary>
        /// Tree from the last parse: replaced when Init parses from position 0, and extended in
        /// place when Append resumes parsing.
        /// </summary>
        private RootNode _treeroot;

        /// <summary>
        /// Taken from the tree only when Init builds a new tree; CutInvalidDataOnParseError and
        /// ThrowParseError read its last valid nodes.
        /// </summary>
        public ValidateInfo ValidateInfo { get; set; }

        public ParserSettings ParserSettings { get; private set; }

        /// <summary>
        /// Whole input; Append replaces it with a longer copy, and cutting can replace it with a
        /// truncated copy.
        /// </summary>
        public byte[] Buffer { get; protected set; }

        /// <summary>
        /// True, if the read fid-tree is sane (i.e. no parser errors etc).
        /// </summary>
        public bool IsTreeRootValid { get; protected set; }


        #region constructors

        /// <summary>
        /// Null settings fall back to the defaults from GetNewParserSettings.
        /// </summary>
        public DataParser(ParserSettings settings = null)
        {
            if (settings == null)
            {
                settings = GetNewParserSettings();
            }
            this.ParserSettings = settings;
        }

        #region obsolete

        /// <summary>
        /// Only CutFileOnError is taken from the arguments; every other setting keeps the
        /// ParserSettings default.
        /// </summary>
        public DataParser(bool cutOnError, bool onlyReadGen1)
        {
            ParserSettings settings = new ParserSettings();
            settings.CutFileOnError = cutOnError;

            this.ParserSettings = settings;
        }

        #endregion

        public DataParser(string pathToFile, ParserSettings settings = null)
            : this(settings)
        {
            // The file is opened read-only and read whole into Buffer, without parsing.
            var fs = new FileStream(pathToFile, FileMode.Open, FileAccess.Read);
            ReadStreamToBuffer(fs);
            fs.Close();
        }


        public DataParser(byte[] buffer, ParserSettings settings = null)
            : this(settings)
        {
            this.Buffer = buffer;
        }


        /// <summary>
        /// The stream must support Seek and Length, because ReadStreamToBuffer rewinds it and sizes
        /// the buffer from its length.
        /// </summary>
        public DataParser(Stream fs, ParserSettings settings = null)
            : this(settings)
        {
            ReadStreamToBuffer(fs);
        }

        /// <summary>
        /// Creates a default settings object for the DataParser
        /// </summary>
        public static ParserSettings GetNewParserSettings()
        {
            var settings = new ParserSettings();

            return settings;
        }

        #endregion

        /// <summary>
        /// Returns null unless the last parse, or a cut, left IsTreeRootValid true.
        /// </summary>
        public RootNode GetTreeRoot()
        {
            if (!IsTreeRootValid)
            {
                return null;
            }

            return _treeroot;
        }

        /// <summary>
        /// scanData is null when the tree is not valid, and the success flag of the post-parsing is
        /// dropped.
        /// </summary>
        public ScanData GetScanData()
        {
            ScanData scanData;
            AddPostParsingDetails(out scanData);

            return scanData;
        }

        #region read

        /// <summary>
        /// Returns true whenever it returns; a parse failure that cutting cannot repair leaves
        /// through the exception from ThrowParseError.
        /// </summary>
        public bool ReadAndProcess(byte[] buffer)
        {
            Buffer = buffer;

            bool cutDown;
            ProcessData(out cutDown);

            return true;
        }

        public bool ReadAndProcess(Stream stream)
        {
            ReadStreamToBuffer(stream);

            bool cutDown;
            ProcessData(out cutDown);

            return true;
        }

        /// <summary>
        /// Appends bytes to an existing download and parses only the new part, continuing the
        /// existing tree from the old length. Example: 500 old bytes plus 200 new ones give a
        /// 700-byte Buffer, and parsing resumes at position 500. With no previous buffer this is a
        /// plain ReadAndProcess.
        /// </summary>
        public bool Append(byte[] buffer)
        {
            if (Buffer == null || Buffer.Length == 0)
            {
                return ReadAndProcess(buffer);
            }
            var oldBufferlength = Buffer.Length;
            var newBuffer = new byte[oldBufferlength + buffer.Length];
            Buffer.CopyTo(newBuffer, 0);
            buffer.CopyTo(newBuffer, oldBufferlength);
            Buffer = newBuffer;

            bool cutDown;
            ProcessData(out cutDown, oldBufferlength);

            return true;
        }

        public bool Append(Stream stream)
        {
            if (Buffer == null || Buffer.Length == 0)
            {
                return ReadAndProcess(stream);
            }
            // The whole stream, from its start, goes after the old bytes, whatever its current
            // position was.
            stream.Seek(0, SeekOrigin.Begin);
            var oldBufferlength = Buffer.Length;
            var newBuffer = new byte[oldBufferlength + stream.Length];
            Buffer.CopyTo(newBuffer, 0);
            stream.Read(newBuffer, oldBufferlength, (int)stream.Length);
            Buffer = newBuffer;

            bool cutDown;
            ProcessData(out cutDown, oldBufferlength);

            return true;
        }

        /// <summary>
        /// Parses Buffer from fromPosition, sets IsTreeRootValid, and reports through bufferWasCut
        /// whether trailing invalid data was dropped to get a usable tree.
        /// </summary>
        public void ProcessData(out bool bufferWasCut, int fromPosition = 0)
        {
            IsTreeRootValid = ReadBuffer(fromPosition);
            bufferWasCut = false;
            if (!IsTreeRootValid)
            {
                string missing = "";

                // Cutting is only tried when the settings allow it. A cut tree is accepted unless
                // required nodes are missing, and it is also accepted when no tree exists at all.
                if (ParserSettings.CutFileOnError && CutInvalidDataOnParseError()) //again, set isTreeRootValid
                {
                    var tree = _treeroot;

                    if (tree == null
                        || tree.GetMissingRequiredNodes(ref missing) != DradeVik.Tplus.Entities.MissNodeResult.MissRequired)
                    {
                        IsTreeRootValid = true;
                        bufferWasCut = true;
                    }
                }
                // Still invalid after any cutting, so a ParseError or UnknownDataFormat is thrown
                // instead of returning.
                if (!IsTreeRootValid)
                {
                    ThrowParseError();
                }
            }
        }

        /// <returns>True if file could be cut, false if the read tree stays unchanged</returns>
        public bool CutInvalidDataOnParseError()
        {
            bool isTreeRootValid = false;
            // Truncates at the start position of the last node that validated and re-parses; if
            // that fails, it tries the node before it. Only exceptions from the first attempt are
            // caught.
            var lastValidNode = this.ValidateInfo?.LastValidNode;

            // A missing node or position 0 leaves nothing to keep, so the tree stays unchanged.
            if (lastValidNode?.Pos > 0)
            {
                try
                {
                    isTreeRootValid = CheckCurrentBufferUntilPos(lastValidNode.Pos);
                }
                catch
                {
                    isTreeRootValid = false;
                }
                // CheckCurrentBufferUntilPos re-parses and can replace ValidateInfo, so this
                // fallback reads BeforeLastValidNode from whatever ValidateInfo holds after the
                // first attempt.
                if (!isTreeRootValid
                    && this.ValidateInfo.BeforeLastValidNode != null)
                {
                    isTreeRootValid = CheckCurrentBufferUntilPos(this.ValidateInfo.BeforeLastValidNode.Pos);
                }
            }
            return isTreeRootValid;
        }

        /// <summary>
        /// Parses only the first finalPos bytes as a fresh tree; for example, finalPos 1200 on a
        /// 1500-byte buffer keeps bytes 0 to 1199. On failure or exception only Buffer is put back,
        /// while _treeroot and ValidateInfo keep the result of the truncated parse.
        /// </summary>
        private bool CheckCurrentBufferUntilPos(int finalPos)
        {
            var oldBuffer = Buffer;
            byte[] newBuffer = new byte[finalPos];
            Array.Copy(Buffer, newBuffer, finalPos);
            Buffer = newBuffer;
            var result = false;
            try
            {
                result = ReadBuffer();
            }
            finally
            {
                if (!result)
                {
                    Buffer = oldBuffer;
                }
            }
            return result;
        }

        /// <summary>
        /// reads a Stream to the internal buffer.
        /// </summary>
        public int ReadStreamToBuffer(Stream fs)
        {
            // Rewinds first, so a stream that was already read is still loaded from its start; the
            // return value is the count that Stream.Read reported.
            fs.Seek(0, SeekOrigin.Begin);
            Buffer = new byte[fs.Length];

            return fs.Read(Buffer, 0, (int)fs.Length);
        }

        private bool ReadBuffer(int fromPos = 0)
        {
            //read buffer to tree representation
            return Init(fromPos);
        }

        /// <summary>
        /// Parses only when more than 10 bytes lie beyond pos. For example, from position 0 a
        /// buffer needs at least 11 bytes, or the result is false and the tree is left untouched.
        /// With pos above 0 and an existing tree, validation continues on the grown buffer and
        /// ValidateInfo is not refreshed; otherwise a new RootNode parses the whole buffer.
        /// </summary>
        private bool Init(int pos)
        {
            bool result = false;
            if (Buffer != null && Buffer.Length > pos + 10)
            {
                if (pos > 0 && _treeroot != null)
                {
                    _treeroot.Validate(Buffer, pos);
                }
                else
                {
                    _treeroot = new RootNode(Buffer);
                    if (_treeroot != null)
                    {
                        _treeroot.Validate();
                        ValidateInfo = _treeroot.ValidateInfo;
                    }
                }
                // Success means the tree finished without ParseError.
                if (_treeroot != null
                    && !_treeroot.ParseError)
                {
                    result = true;
                }
            }

            return result;
        }

        #endregion

        #region post reading

        /// <summary>
        /// Only a valid tree yields ScanData; otherwise scanData stays null and the result is
        /// false.
        /// </summary>
        public bool AddPostParsingDetails(out ScanData scanData)
        {
            var addPostParsingSuccess = false;

            scanData = null;

            if (IsTreeRootValid)
            {
                scanData = new ScanData(this.Buffer);
                addPostParsingSuccess = _treeroot.AddPostParsingDetails(scanData);

                // ValidationStates is compared by order, so anything below SignatureOk counts as a
                // signature problem. When the signatures are fine, or AllowSavingDamagedFiles is
                // off, the result is forced to true in the else branch.
                if (scanData.ValidationState < ValidationStates.SignatureOk 
                    && ParserSettings.AllowSavingDamagedFiles)
                {
                    var nodes = GetNodesWithInvalidSignature(_treeroot).ToList();
                    // Counts the nodes with bad signatures and subtracts the tolerated ones, and
                    // only a count of 0 on a driver card raises the state to Corrected. Example: 3
                    // bad nodes, 2 of them ITrepX2 with NrAllowedErrorsTrep2 = 2, plus one ITrepX4
                    // with IgnoreErrorTrep4 set, give 3 - 2 - 1 = 0.
                    int allowedFidNo = nodes.Count;
                    if (scanData.ReferenceData.Type == ReferenceTypes.DriverCard)//BSNG-73 permit x bad signatures for Trep2
                    {
                        var trep2NotSignedNo = nodes.Count(x => x is ITrepX2);
                        // Trep2 nodes are tolerated as a group: if there are more than allowed,
                        // none of them is subtracted.
                        if (trep2NotSignedNo <= ParserSettings.NrAllowedErrorsTrep2)
                        {
                            allowedFidNo -= trep2NotSignedNo;
                        }

                        if (ParserSettings.IgnoreErrorTrep4)
                        {
                            if (nodes.Exists(x => x is ITrepX4))
                            {
                                // Any number of ITrepX4 nodes takes only 1 off the count.
                                allowedFidNo -= 1;//BSNG-75
                            }
                        }

                        if (allowedFidNo == 0) //if tolerated
                        {
                            scanData.ValidationState = ValidationStates.Corrected;
                        }
                    }
                }
                else
                {
                    addPostParsingSuccess = true;
                }
            }

            return addPostParsingSuccess;
        }

        /// <summary>
        /// Runs the post-parsing (node details and signature checks) for a caller that only wants the
        /// tree, as the tree viewer does; the ScanData is dropped. With throwOnError false an error of the
        /// post-parsing gives false, so the tree can still be shown.
        /// </summary>
        public bool AddPostParsingDetails(bool throwOnError)
        {
            try
            {
                ScanData scanData;
                return AddPostParsingDetails(out scanData);
            }
            catch (Exception) when (!throwOnError)
            {
                return false;
            }
        }

        /// <summary>
        /// Selects FidBsNode nodes whose signature state lies in the inclusive range NotResolved to
        /// NOT_LOGGED_IN, which relies on the declared order of ValidationStates.
        /// </summary>
        public static IEnumerable<BsNode> GetFidNodesInvalid(BsNode root)
        {
            return root.GetNodeAndDescendants().Where(
                x => x is FidBsNode && ((FidBsNode)x).SignatureValidationState >= GaltaFen.DataContract.ValidationStates.NotResolved 
                && ((FidBsNode)x).SignatureValidationState <= GaltaFen.DataContract.ValidationStates.NOT_LOGGED_IN);
        }

        /// <summary>
        /// Same range test as GetFidNodesInvalid, applied to TrepBsNode nodes.
        /// </summary>
        public static IEnumerable<BsNode> GetTrepNodesInvalid(BsNode root)
        {
            return root.GetNodeAndDescendants().Where(
                x => x is TrepBsNode && ((TrepBsNode)x).SignatureValidationState >= GaltaFen.DataContract.ValidationStates.NotResolved 
                && ((TrepBsNode)x).SignatureValidationState <= GaltaFen.DataContract.ValidationStates.NOT_LOGGED_IN);
        }


        /// <summary>
        /// FID matches come first, then TREP matches.
        /// </summary>
        public static IEnumerable<BsNode> GetNodesWithInvalidSignature(BsNode root)
        {
            List<BsNode> nodes = GetFidNodesInvalid(root).ToList();
            nodes.AddRange(GetTrepNodesInvalid(root)); //BSNG-73
            return nodes;
        }

        /// <summary>
        /// Adds one entry per node in depth-first pre-order, parent before children; with
        /// splitNewLines, each line of a node's text becomes its own entry. A child that is not a
        /// BsNode becomes null in the recursion and is skipped together with its subtree.
        /// </summary>
        public static void ConvertTreeToList(List<string> list, BsNode root, bool splitNewLines = false)
        {
            if (root != null)
            {
                string Text = GetNodeSimplifiedString(root);
                if (splitNewLines)
                {
                    var items = Text.Split('\n');
                    list.AddRange(items);
                }
                else
                {
                    list.Add(Text);
                }
            }
            else
            {
                return;
            }

            foreach (TreeNode<byte[]> Node in root.Nodes)
            {
                BsNode N = Node as BsNode;

                ConvertTreeToList(list, N, splitNewLines);
            }
        }

        /// <summary>
        /// Builds a multi-line description: the type, the result of a public GetTypePath found by
        /// reflection (blank when there is none), the node path drawn as a tree, then the public
        /// property values. Example: path "A\B\C" gives lines "+-A", " +-B" and "  +-C". For a
        /// TrepBsNode, uninitialised members and those in _memberNamesToIgnore are left out.
        /// </summary>
        public static string GetNodeString(object node, string nodeFullPath)
        {
            System.Type type = node.GetType();
            var methodInfo = type.GetMethod("GetTypePath");
            string result = string.Format("Node Type: \"{0}\" \nTypePath: \"{1}\" ", type, methodInfo?.Invoke(node, null));

            var split = nodeFullPath.Split('\\');
            result += "\n\nFull path to the node:\n";
            for (int i = 0; i < split.Length; i++)
            {
                string item = split[i];
                result += $"\n{new string(' ', i)}+-{item}";
            }

            var skipNotInit = false;
            string[] memberNamesToIgnore = null;            
            if (node is TrepBsNode)
            {
                skipNotInit = true;
                memberNamesToIgnore = _memberNamesToIgnore;
            }

            result += $"\n\nFields info: \n{DradeVik.Tplus.Utils.ReflectionUtils.ShowPublicProperty(node, "", null, memberNamesToIgnore, skipNotInit)}";

            return result;
        }

        /// <summary>
        /// Shorter form used by ConvertTreeToList: type name, quoted type path, then all public
        /// properties without filtering.
        /// </summary>
        public static string GetNodeSimplifiedString(BsNode node)
        {
            var type = node.GetType();
            var methodInfo = type.GetMethod("GetTypePath");
            var result = $"{type.Name} \"{methodInfo?.Invoke(node, null)}\" \n";

            result += DradeVik.Tplus.Utils.ReflectionUtils.ShowPublicProperty(node);

            return result;
        }

        /// <summary>
        /// Writes one CSV entry per node, in ConvertTreeToList order, as UTF-8.
        /// </summary>
        public static void ExportAllNodesToCsv(string path, BsNode treeroot)
        {
            var list = new List<string>();
            ConvertTreeToList(list, treeroot);
            DradeVik.Tplus.GenericListExport.ToCsv(list, path, null, null, null, Encoding.UTF8);
        }

        /// <summary>
        /// Property names left out when GetNodeString describes a TrepBsNode.
        /// </summary>
        private static string[] _memberNamesToIgnore = new string[]{"Buffer", "Data", "Techdata", "PrevNode","NextNode", "Log",
            "SignatureRecordArray",
"VehicleIdentificationNumberRecordArray",
"VehicleRegistrationNumberRecordArray",
"CurrentDateTimeRecordArray",
"VuDownloadablePeriodRecordArray",
"CardSlotsStatusRecordArray",
"VuDownloadActivityDataRecordArray",
"VuCompanyLocksRecordArray",
"VuControlActivityRecordArray",
"VuFaultRecordArray",
"VuEventRecordArray",
"VuOverSpeedingControlDataRecordArray",
"VuOverSpeedingEventRecordArray",
"VuTimeAdjustmentRecordArray",
"VuCardIWRecordArray",
"VuActivityChangeInfoArray",
"VuPlaceDailyWorkPeriodRecordArray",
"VuGnssAccumulatedDrivingRecordArray",
"VuSpecificConditionRecordArray",
"OdometerValueMidnightRecordArray",
"DateOfDayDownloadedRecordArray",
"VuIdentificationRecordArray",
"VuSensorPairedRecordArray",
"VuSensorExternalGNSSCoupledRecordArray",
"VuCalibrationRecordArray",
"VuCardRecordArray",
"VuIntelligentTransportSystemConsentRecordArray",
"VuDetailedSpeedBlockRecordArray",
"VuBorderCrossingRecordArray",
"VuLoadUnloadRecordArray",
"VuPowerSupplyInterruptionRecordArray"

        };
        #endregion

        /// <summary>
        /// Throws ParseError with the byte position of the last valid node, the buffer size and
        /// that node's type path and text. Without a last valid node, the data is reported as an
        /// unknown format. Message texts come from TextResources by number.
        /// </summary>
        private void ThrowParseError()
        {
            if (ValidateInfo?.LastValidNode != null)
            {
                var validateInfo = ValidateInfo.LastValidNode;
                var message = new StringBuilder();
                message.AppendLine(TextResources.GetText(3171, "Datenvalidierungsfehler bei Byte {0} von total {1} Bytes:", validateInfo.Pos, Buffer.Length));
                message.AppendLine(TextResources.GetText(3170, "Letzter erfolgreich gelesener Knoten:"));
                message.AppendLine($"{validateInfo.GetTypePath()} ({validateInfo.Text}).");

                throw new ParseError(message.ToString(), Buffer);
            }

            throw new UnknownDataFormat(TextResources.GetText(3169, "Unbekanntes Datenformat."));
        }
    }
}
