/*
 * Parses tachograph data into a tree of parsed nodes and mirrors it into a WinForms TreeView,
 * where each TreeNode's Tag holds the parsed object it stands for. Data enters through the static
 * factories, the hidden open-file button or a drag-and-drop, and each path ends in DisplayTree.
 * The _rootNode field is set by the factory and by ReadFile, and the CSV export later reads it.
 * Selecting a tree node fills the read-only HTML editor: a Gen1 or Gen2 node gets an error summary
 * of its subtree, and any other node gets the parser's text for its tagged object. Nodes whose
 * signature check is below VALID are painted red while the tree is built.
 */
using DradeVik.Windows.Forms.HtmlEditor;
using DradeVik.Windows.Forms.HtmlEditor.Buttons;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using TachoPlus.Parser;
using TachoPlus.Parser.Nodes;
using TachoPlus.Parser.Nodes.EF;
using TachoPlus.Parser.Nodes.TREP;
using GaltaFen.DataContract;
using GaltaFen.DataContract.Settings;

namespace TachoPlus.ParserTreeView
{
    public partial class TreeViewForm : Form
    {
        /// <summary>
        /// Last displayed parse tree and the source of the CSV export; it stays null until a file
        /// is read or a non-null root is passed in.
        /// </summary>
        private RootNode _rootNode;

        /// <summary>
        /// Parses a raw buffer with null settings and builds the form. The incomplete flag is
        /// discarded, so unlike ReadFile the root text gets no incomplete marker.
        /// </summary>
        public static TreeViewForm GetTreeViewForm(byte[] buffer, string title = "")
        {
            DataParser dataParser = null;
            if (buffer != null)
            {
                dataParser = new DataParser(buffer, null);
                bool isIncomplete;
                // ProcessData has to run before AddPostParsingDetails and GetTreeRoot, because
                // both work on the parsed result.
                dataParser.ProcessData(out isIncomplete, 0);
                dataParser.AddPostParsingDetails(false);
            }
            // When buffer is null, dataParser stays null, so the null-conditional passes a null
            // root and the other overload skips DisplayTree.
            return GetTreeViewForm(dataParser?.GetTreeRoot(), title);
        }
        /// <summary>
        /// Wraps a tree that is already parsed; the title replaces the designer caption only when
        /// it is non-empty.
        /// </summary>
        public static TreeViewForm GetTreeViewForm(RootNode rootNode, string title)
        {
            TreeViewForm form = new TreeViewForm();
            if(rootNode!=null)
            {
                form._rootNode = rootNode;
                form.DisplayTree(rootNode);
            }
            if(!string.IsNullOrEmpty(title))
            {
                form.Text = title;
            }
            return form;
        }
        public static TreeViewForm GetEmptyTreeViewForm()
        {
            return new TreeViewForm();
        }
        /// <summary>
        /// The editor shows only font selector buttons and uses a fixed-width font, so the
        /// multi-line node text, whose spacing TextToHtml keeps, lines up in columns.
        /// </summary>
        public TreeViewForm()
        {
            InitializeComponent();
            PredefinedButtonSets.SetupOnlyFontSelectorButtons(htmlEditor);
            htmlEditor.SetFontFamily("Courier New");
            htmlEditor.SetFontSize(11);
        }
        /// <summary>
        /// Rebuilds the view from scratch; clearing first stops a second loaded file from adding a
        /// second root. Afterwards the first nodes whose text starts with Gen1 and Gen2, if there
        /// are any, are scrolled into view.
        /// </summary>
        private void DisplayTree(BsNode rootNode)
        {
            treeView1.Nodes.Clear();
            PopulateTreeView(rootNode);

            ExpandToNode("Gen1");
            ExpandToNode("Gen2");
        }
        /// <summary>
        /// Adds the root as the only top-level node and then recurses; FindNodeInTreeView relies on
        /// Nodes[0] being this root.
        /// </summary>
        private void PopulateTreeView(BsNode rootNode)
        {
            TreeNode treeViewNode = new TreeNode
            {
                Text = rootNode.Text,
                Tag = rootNode
            };
            treeView1.Nodes.Add(treeViewNode);
            treeView1.TopNode = treeViewNode;
            PopulateTreeView(treeViewNode, rootNode);
        }
        /// <summary>
        /// Mirrors BsNode children depth first and skips children that are not BsNode. Children
        /// that implement ITrepX2 are held back, sorted by CurrentDateTime and appended after all
        /// the others. For example, children [A, X2 at 10:00, B, X2 at 08:00] appear as A, B, X2
        /// 08:00, X2 10:00. Property nodes and daily activity nodes are added before the recursive
        /// call, so they come ahead of the item's own children.
        /// </summary>
        private void PopulateTreeView(TreeNode treeParentNode, BsNode parentBsNode)
        {
            List<TreeNode> tempX2TreeNodeList = new List<TreeNode>();
            for(int i=0; i< parentBsNode.Nodes.Count; i++)
            {
                if(parentBsNode.Nodes[i] is BsNode)
                {
                    BsNode item = parentBsNode.Nodes[i] as BsNode;
                    TreeNode treeViewNode = new TreeNode
                    {
                        Text = item.Text,
                        Tag = item
                    };
                    if (item is ITrepX2)
                    {
                        tempX2TreeNodeList.Add(treeViewNode);
                    }
                    else
                    {
                        treeParentNode.Nodes.Add(treeViewNode);
                    }
                    // Stays null for node kinds that carry no signature state, so only nodes that
                    // do carry one can turn red.
                    ValidationStates? signatureValidationState = null;
                    if (item is TrepBsNode)
                    {
                        TrepBsNode trepNode = item as TrepBsNode;
                        signatureValidationState = trepNode.SignatureValidationState;
                        AddNodeProperties(treeViewNode, trepNode);
                    }
                    else if (item is FidBsNode)
                    {
                        FidBsNode fid = item as FidBsNode;
                        // A file node's state counts only when the node contains a
                        // CardSignatureNode; the error summary in treeView1_AfterSelect applies
                        // the same test.
                        if (fid.FindNode<CardSignatureNode>() != null)
                        {
                            signatureValidationState = fid.SignatureValidationState;
                        }
                        // Driver activity data gets the day-by-day view instead of the reflected
                        // properties.
                        if (fid is EF0504DriverActivityDataNode)
                        {
                            AddDriverActivityDataNode(treeViewNode, fid);
                        }
                        else
                        {
                            AddNodeProperties(treeViewNode, fid);
                        }
                    }
                    // Any state ordered below VALID in the enum marks the node red.
                    if(signatureValidationState.HasValue && signatureValidationState.Value<ValidationStates.Valid)
                    {
                        treeViewNode.BackColor = Color.Red;
                    }
                    // The recursion also runs for X2 nodes that are still in the temporary list,
                    // so their subtrees are complete before they are attached.
                    PopulateTreeView(treeViewNode, item);
                }
            }
            if(tempX2TreeNodeList.Count>0)
            {
                tempX2TreeNodeList.Sort((x, y) => (x.Tag as ITrepX2).CurrentDateTime.DateValue.CompareTo((y.Tag as ITrepX2).CurrentDateTime.DateValue));
                foreach(TreeNode node in tempX2TreeNodeList)
                {
                    treeParentNode.Nodes.Add(node);
                }
            }
        }
        /// <summary>
        /// Adds a "Card Daily Activity" node with one child per daily record and one grandchild per
        /// activity change. Each record is labelled with its date, its presence counter and its
        /// change count, so a day with 12 changes ends in "(12)". The tags hold the record objects,
        /// so selecting a node shows its details.
        /// </summary>
        private void AddDriverActivityDataNode(TreeNode treeParentNode, FidBsNode fid)
        {
            EF0504DriverActivityDataNode node = fid as EF0504DriverActivityDataNode;
            TreeNode parentTreeNode = new TreeNode
            {
                Text = "Card Daily Activity",
                Tag = node
            };
            treeParentNode.Nodes.Add(parentTreeNode);
            var cardActivityDailyRecords = node.CardActivityDailyRecordList;
            foreach(var cardActivityDailyRecord in cardActivityDailyRecords)
            {
                string description = string.Format("{0} DailyPresenceCounter: {1} ({2})", cardActivityDailyRecord.RecordDate.DateValue,
                    cardActivityDailyRecord.DailyPresenceCounter.ToCSV(), cardActivityDailyRecord.ActivityChangeInfoList.Count);
                TreeNode childTreeNode = new TreeNode
                {
                    Text = description,
                    Tag = cardActivityDailyRecord
                };
                parentTreeNode.Nodes.Add(childTreeNode);
                foreach(var activityChangeInfo in cardActivityDailyRecord.ActivityChangeInfoList)
                {
                    TreeNode activityTreeNode = new TreeNode
                    {
                        Text = activityChangeInfo.ToString(),
                        Tag = activityChangeInfo
                    };
                    childTreeNode.Nodes.Add(activityTreeNode);
                }
            }

        }
        /// <summary>
        /// Lists the node's own public instance properties as child nodes sorted by name, each
        /// tagged with the property value; DeclaredOnly leaves out inherited properties. String,
        /// byte array, integer, TimeReal and RecordArray-derived types are skipped, which leaves
        /// mainly nested objects to browse.
        /// </summary>
        private void AddNodeProperties(TreeNode treeParentNode, BsNode node)
        {
            var mPropBindFlags = System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public;
            List<TreeNode> nodeList = new List<TreeNode>();
            System.Reflection.PropertyInfo[] props = node.GetType().GetProperties(mPropBindFlags);
            foreach (System.Reflection.PropertyInfo property in props)
            {
                Type type = property.PropertyType;
                if (type == typeof(string) || type == typeof(byte[]) || type == typeof(int) || type == typeof(long) 
                    || type == typeof(byte) || type == typeof(UInt16) || type == typeof(UInt32) 
                    || type == typeof(DradeVik.Tplus.TachographBaseTypes.TimeReal)
                    || DradeVik.Tplus.Utils.ReflectionUtils.IsSubclassOfRawGeneric(typeof(DradeVik.Tplus.TachographBaseTypes.RecordArray<>), type))
                {
                    continue;
                }
                // The getter runs here, and the value, which may be null, is stored in Tag and
                // shown later when the node is selected.
                object propertyValue = property.GetValue(node, null);
                TreeNode treeViewNode = new TreeNode
                {
                    Text = property.Name,
                    Tag = propertyValue
                };
                nodeList.Add(treeViewNode);
            }
            // Nothing is added when every property was filtered out.
            if(nodeList.Count>0)
            {
                nodeList.Sort((x, y) => x.Text.CompareTo(y.Text));
                treeParentNode.Nodes.AddRange(nodeList.ToArray());
            }
        }
        /// <summary>
        /// Fills the HTML editor for the chosen node. A null Tag shows an empty page, and a Gen1 or
        /// Gen2 node shows errors for itself and all its descendants. Any other tag is formatted by
        /// DataParser.GetNodeString with the node's path and then converted to HTML.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            string html;
            if (treeView1.SelectedNode.Tag == null)
                html = "";
            else
            {
                object validationNode = treeView1.SelectedNode.Tag;
                if(validationNode is TachographGen1Node || validationNode is TachographGen2Node)
                {
                    BsNode validationNodeBs = validationNode as BsNode;
                    // Three separate walks over the same subtree collect parse errors, then record
                    // signature failures, then file signature failures, so the summary lists them
                    // in that order.
                    var parseErrors = (validationNode as BsNode).GetNodeAndDescendants().Where(x => x.ParseError);
                    var trepSignatureErrors = validationNodeBs.GetNodeAndDescendants().Where(x => x is TrepBsNode && ((TrepBsNode)x).SignatureValidationState < ValidationStates.Valid);
                    var fidSignatureErrors = validationNodeBs.GetNodeAndDescendants().Where(x => x is FidBsNode && ((FidBsNode)x).SignatureValidationState < ValidationStates.Valid);
                    StringBuilder errorBuilder = new StringBuilder();
                    foreach (BsNode parseErrorBs in parseErrors)
                    {
                        // The line break that AppendLine adds has no effect on the layout; only
                        // the br tags break lines in the HTML.
                        errorBuilder.AppendLine("Parse error: " + parseErrorBs.Text + "<br>");
                    }
                    foreach (BsNode trepErrorBs in trepSignatureErrors)
                    {
                        errorBuilder.Append("SignatureValidationError: " + trepErrorBs.Text + "<br>");
                    }
                    foreach (BsNode fidErrorBs in fidSignatureErrors)
                    {
                        // Matches PopulateTreeView: a file node without a CardSignatureNode is not
                        // reported, even if its state is below VALID.
                        if (fidErrorBs.FindNode<CardSignatureNode>() != null)
                        {
                            errorBuilder.AppendLine("SignatureValidationError: " + fidErrorBs.Text + "<br>");
                        }
                    }
                    if (errorBuilder.Length > 0)
                    {
                        html = "Errors in this node: <br><br><br>" + errorBuilder.ToString();
                    }
                    else
                    {
                        html = "No errors found";
                    }
                }
                else
                {
                    html = TextToHtml(DataParser.GetNodeString(treeView1.SelectedNode.Tag, treeView1.SelectedNode.FullPath));
                }
            }
            htmlEditor.Html = html;
        }
        /// <summary>
        /// Encodes the text first, so angle brackets and ampersands in the data show literally.
        /// CRLF is replaced before LF so that a CRLF pair makes one break, not two. Each double
        /// space becomes a space plus &amp;nbsp; to keep runs from collapsing, so four spaces
        /// become " &amp;nbsp; &amp;nbsp;".
        /// </summary>
        public static string TextToHtml(string text)
        {
            text = System.Web.HttpUtility.HtmlEncode(text);
            text = text.Replace("\r\n", "\r");
            text = text.Replace("\n", "\r");
            text = text.Replace("\r", "<br>\r\n");
            text = text.Replace("  ", " &nbsp;");
            return text;
        }
        private void buttonExpandAll_Click(object sender, EventArgs e)
        {
            treeView1.ExpandAll();
        }
        /// <summary>
        /// Expands the ancestors of the first node whose text starts with name and scrolls to it;
        /// returns whether such a node was found.
        /// </summary>
        private bool ExpandToNode(string name)
        {
            if(treeView1.Nodes.Count>0)
            {
                TreeNode rootNode = treeView1.Nodes[0];
                TreeNode foundNode = FindNodeInTreeView(rootNode, name);
                foundNode?.EnsureVisible();
                return foundNode != null;
            }
            return false;
        }
        /// <summary>
        /// Searches depth first in preorder with a prefix match, so a matching parent wins over its
        /// descendants and earlier siblings win over later ones. StartsWith here is case-sensitive
        /// and uses the current culture.
        /// </summary>
        private TreeNode FindNodeInTreeView(TreeNode node, string name)
        {
            if (node == null)
            {
                return null;
            }
            if (node.Text.StartsWith(name))
            {
                return node;
            }
            for (int i = 0; i < node.Nodes.Count; i++)
            {
                TreeNode foundNode = FindNodeInTreeView(node.Nodes[i], name);
                if (foundNode != null)
                {
                    return foundNode;
                }
            }
            return null;
        }
        private void buttonCollapseAll_Click(object sender, EventArgs e)
        {
            treeView1.CollapseAll();
        }
        /// <summary>
        /// The button is hidden in the designer layout, so this path runs only if the button is
        /// made visible.
        /// </summary>
        private void buttonOpenFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.CheckFileExists = true;
            openFileDialog.Multiselect = false;
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                string fileName = openFileDialog.FileName;
                ReadFile(fileName);
            }
        }
        /// <summary>
        /// Parses the file with settings that cut the data at an error and allow damaged files,
        /// then replaces the displayed tree. Any exception is shown in a message box and leaves the
        /// previous tree and _rootNode in place.
        /// </summary>
        private void ReadFile(string filePath)
        {
            ParserSettings parserSettings = new ParserSettings
            {
                CutFileOnError = true,
                AllowSavingDamagedFiles = true,
                IgnoreErrorTrep4 = false,
                NrAllowedErrorsTrep2 = 0,
                ReadOnlyGen1 = false
            };
            DataParser parser = new DataParser(filePath, parserSettings);

            try
            {
                bool isIncomplete;
                parser.ProcessData(out isIncomplete, 0);
                parser.AddPostParsingDetails(false);

                RootNode resultRoot = parser.GetTreeRoot();
                if (isIncomplete)
                {
                    // PopulateTreeView copies Text, so the marker shows on the top tree node.
                    resultRoot.Text += " (INCOMPLETE FILE)";
                }

                _rootNode = resultRoot;
                DisplayTree(resultRoot);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, DradeVik.Resources.TextResources.GetText(0, "Fehler bei lesen"), MessageBoxButtons.OK);
            }



        }
        /// <summary>
        /// Writes every node of the current tree to a CSV file. The suggested file name embeds the
        /// current time in yy-MM-dd HH:mm format and passes through FileUtils.AdjustPath.
        /// </summary>
        private void buttonExportToFile_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "Comma Separated Value (*.CSV)|*.csv;";

            string fileName = string.Format("TreeExport{0:yy-MM-dd HH:mm}.csv", System.DateTime.Now);
            saveFileDialog.FileName = DradeVik.Tplus.Utils.FileUtils.AdjustPath(fileName);
            string defaultPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            saveFileDialog.InitialDirectory = defaultPath;
            saveFileDialog.ValidateNames = true;
            saveFileDialog.AddExtension = true;
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // _rootNode is still null if nothing has been loaded; what happens then depends on
                // DataParser.
                DataParser.ExportAllNodesToCsv(saveFileDialog.FileName, _rootNode);

            }
        }

        /// <summary>
        /// Loads the first dropped path that passes the tachograph file check and ignores the other
        /// dropped files.
        /// </summary>
        private void TreeViewForm_DragDrop(object sender, DragEventArgs e)
        {
            string file = null;
            foreach (var path in (string[])e.Data.GetData(DataFormats.FileDrop, false))
            {
                if (ScanData.IsValidTachographDataFile(path))
                {
                    file = path;
                    break;
                }
            }
            if (file != null)
            {
                ReadFile(file);
            }
        }

        /// <summary>
        /// Shows a copy cursor only if at least one dragged file passes the same check DragDrop
        /// uses; otherwise the drop is refused.
        /// </summary>
        private void TreeViewForm_DragEnter(object sender, DragEventArgs e)
        {
            DragDropEffects effect = DragDropEffects.None;
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                foreach (var path in (string[])e.Data.GetData(DataFormats.FileDrop, false))
                {
                    if (ScanData.IsValidTachographDataFile(path))
                    {
                        effect = DragDropEffects.Copy;
                        break;
                    }
                }
            }
            e.Effect = effect;
        }
    }
}
