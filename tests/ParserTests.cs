/*
 * Parses tachograph downloads that TachoFileWriter builds from fixed values: one day with a change
 * to driving at minute 450. The tests check the resulting tree: card identification, daily
 * activity, the five VU TREP blocks and the Gen2 branch. They also check the error on a truncated
 * file, 20 parses in one run, and the signature state when no root key is present.
 * ParserTreeViewTests opens TreeViewForm on the same bytes. Card, Vu and All are shared with other
 * test classes.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DradeVik.Tplus;
using DradeVik.Tplus.Exceptions;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using GaltaFen.DataContract;
using TachoPlus.Parser;
using TachoPlus.Parser.Nodes;
using TachoPlus.Parser.Nodes.EF;
using TachoPlus.Parser.Nodes.TREP;
using TachoPlus.ParserTreeView;
using Xunit;

namespace TachoPlus.Tests
{
    /// <summary>
    /// The parser (017) on downloads written by TachoFileWriter from known values, and the tree view (018).
    /// </summary>
    public class ParserTests
    {
        /// <summary>
        /// The single recorded day; it is written into every file and also serves as the expected
        /// date.
        /// </summary>
        private static readonly DateTime Day = new DateTime(2023, 3, 14, 0, 0, 0, DateTimeKind.Utc);
        /// <summary>
        /// Minute = 7 × 60 + 30 = 450. Driving is passed to the writer as its activity value, and
        /// the first test expects it to read back as ActivitiyType.Drive.
        /// </summary>
        private const int Driving = 3, Minute = 7 * 60 + 30;

        /// <summary>
        /// gen2 only selects the card layout; card number, holder and registration are the same for
        /// both, so the Gen1 and Gen2 asserts share their expected values.
        /// </summary>
        internal static byte[] Card(bool gen2) =>
            TachoFileWriter.DriverCard(gen2, "DF00000123456001", "Mustermann", "Erika", Day, Driving, Minute, "M-AB 123");

        internal static byte[] Vu() => TachoFileWriter.Gen1VuDownload("WDB9066331S123456", "M-AB 123", Day, Driving, Minute);

        private static RootNode Parse(byte[] data)
        {
            var parser = new DataParser(data);
            // ProcessData fills the parser; GetTreeRoot is read only after it, and its out value
            // is not needed here.
            parser.ProcessData(out _);
            return parser.GetTreeRoot();
        }

        [Fact]
        public void Gen1DriverCardGivesCardNumberHolderAndTheActivityChangeAtItsMinute()
        {
            var gen1 = Parse(Card(false)).CardNode.Gen1;

            var identification = gen1.GetChildNode<EF0520IdentificationNode>();
            Assert.Equal("DF00000123456001", identification.CardIdentification.CardNumber.ToString());
            Assert.Equal("Mustermann", identification.DriverCardHolderIdentification.CardHolderName.HolderSurname.ToString().Trim());
            Assert.Equal("Erika", identification.DriverCardHolderIdentification.CardHolderName.HolderFirstNames.ToString().Trim());

            // Single fails unless the writer produced exactly one daily record.
            var day = gen1.GetChildNode<EF0504DriverActivityDataNode>().CardActivityDailyRecordList.Single();
            Assert.Equal(Day, day.RecordDate.DateValue);
            // Only the last change is checked: the switch to driving at Minute. Earlier entries in
            // the list are not asserted.
            var change = day.ActivityChangeInfoList.Last();
            Assert.Equal(Minute, change.Minutes);
            Assert.Equal(ActivitiyType.Drive, change.Activity);
        }

        [Fact]
        public void Gen1VuDownloadGivesItsTrepBlocksAndTheVehicleRegistration()
        {
            var vu = Parse(Vu()).VuNode;

            var blocks = vu.GetNodeAndDescendants().OfType<TrepBsNode>().ToList();
            // The exact set and order of the five block types; an extra or reordered block fails.
            Assert.Equal(new[] { "TREP01Node", "TREP02Node", "TREP03Node", "TREP04Node", "TREP05Node" }, blocks.Select(n => n.GetType().Name));
            var overview = (TREP01Node)vu.TrepX1;
            // The registration comes back padded, hence Trim.
            Assert.Equal("M-AB 123", ((string)overview.VehicleRegistrationIdentification.VehicleRegistrationNumber).Trim());
            Assert.Equal(Minute, blocks.OfType<TREP02Node>().Single().VuActivityChangeInfoList.Last().Minutes);
        }

        [Fact]
        public void Gen2DriverCardFilesGoToTheGen2Branch()
        {
            var card = Parse(Card(true)).CardNode;

            // A Gen2 file must leave the Gen1 branch without nodes.
            Assert.Empty(card.Gen1.Nodes);
            var identification = card.Gen2.GetChildNode<EF0520IdentificationNode>();
            Assert.Equal("DF00000123456001", identification.CardIdentification.CardNumber.ToString());
            Assert.Equal(DataStructureVersion.Gen2Version1, card.Gen2.GetChildNode<EF0501ApplicationIdentificationNode>().ApplicationIdentification.CardStructure);
            Assert.Single(card.Gen2.GetChildNode<EF0505VehiclesUsedNode>().CardVehicleRecordList);
        }

        [Fact]
        public void TruncatedCardGivesTheParseErrorWithThePositionReached()
        {
            byte[] card = Card(false);
            // 0x700 = 1792 bytes are kept, the total named in the expected message.
            byte[] damaged = card.Take(0x700).ToArray();   // ends inside EF 0504 Driver_Activity_Data

            // A cut file must throw ParseError, not return a partial tree.
            var error = Assert.Throws<ParseError>(() => new DataParser(damaged).ProcessData(out _));

            // 1680 (0x690): where EF 0504's daily records begin, after its header and the two pointers
            Assert.StartsWith("Datenvalidierungsfehler bei Byte 1680 von total 1792 Bytes", error.Message);
        }

        [Fact]
        public void ManyCardsReadInOneRunEachParse()
        {
            // Every read keeps its unresolved CA certificates in one list for the whole run; certificates whose
            // hash codes are equal (common under Mono once the collector has moved objects) must both go in.
            for (int i = 0; i < 20; i++)
            {
                GC.Collect();
                // There is no assert: the test passes when none of the 20 parses throws.
                new DataParser(Card(false)).ProcessData(out _);
            }
        }

        [Fact]
        public void WithoutTheEuropeanRootKeySignaturesAreNotCheckedAndTheScanSaysSo()
        {
            var parser = new DataParser(Card(false));
            parser.ProcessData(out _);

            ScanData scan = parser.GetScanData();

            // Without the root key, the overall scan and the identification node both report
            // NoPublicKey, yet the reference data still carries the recorded day.
            Assert.Equal(ValidationStates.NoPublicKey, scan.ValidationState);
            Assert.Equal(ValidationStates.NoPublicKey, parser.GetTreeRoot().CardNode.Gen1.GetChildNode<EF0520IdentificationNode>().SignatureValidationState);
            Assert.Equal(Day, scan.ReferenceData.FirstDateTime);
        }

        /// <summary>
        /// Flattens a tree depth-first: each node, then all its descendants, evaluated lazily.
        /// </summary>
        internal static System.Collections.Generic.IEnumerable<TreeNode> All(TreeNodeCollection nodes) =>
            nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(All(n.Nodes)));
    }

    /// <summary>
    /// xUnit does not run test classes of the same collection in parallel, so WinForms tests run
    /// one at a time.
    /// </summary>
    [Collection("WinForms")]
    public class ParserTreeViewTests
    {
        [Fact]
        public void TreeViewShowsEfNodesForACardAndTrepBlocksForAVuFile()
        {
            // Each pair holds a file and the start of a node text expected in its tree.
            foreach (var (data, expected) in new[] { (ParserTests.Card(false), "EF 0520: Identification"), (ParserTests.Vu(), "TREP 01: Overview") })
            {
                using (var form = TreeViewForm.GetTreeViewForm(data, "test"))
                {
                    form.Show();
                    var tree = (TreeView)form.Controls.Find("treeView1", true).Single();
                    var texts = ParserTests.All(tree.Nodes).Select(n => n.Text).ToList();
                    Assert.StartsWith("Root", tree.Nodes[0].Text);
                    Assert.Contains(texts, t => t.StartsWith(expected));
                    // Selecting the node shows its fields on the right at once (its text carries the file's buffer).
                    var watch = System.Diagnostics.Stopwatch.StartNew();
                    tree.SelectedNode = ParserTests.All(tree.Nodes).First(n => n.Text.StartsWith(expected));
                    // Handles the pending messages so the selection has updated the fields view
                    // before the asserts.
                    Application.DoEvents();
                    // The elapsed time is the failure message.
                    Assert.True(watch.ElapsedMilliseconds < 5000, watch.ElapsedMilliseconds + " ms");
                    // Single requires exactly one RichTextBox directly inside htmlEditor.
                    var view = form.Controls.Find("htmlEditor", true).Single().Controls.OfType<RichTextBox>().Single();
                    Assert.Contains("Fields info:", view.Text);
                }
            }
        }
    }
}
