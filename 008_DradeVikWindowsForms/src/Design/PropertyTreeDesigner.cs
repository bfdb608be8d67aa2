/*
 * Design-time designer for a PropertyTree: it lets a developer add, nest, remove and reorder
 * PropertyPane components inside the tree on a form. Designer verbs create panes through the
 * designer host, placed as a sibling or a child of the selected pane. WndProc intercepts the tree
 * view's mouse messages to select panes, toggle expansion, show the context menu and drag nodes to
 * a new place. mMouseDown, mIsDragging, mDragPaneNode, mDropTargetNode and mDragPt carry that drag
 * from button-down through mouse-move to button-up. Toolbox drops pass through OnDragEnter,
 * OnDragOver and OnDragDrop, which share mTargetPaneNode. Initialize must run first, because it
 * sets mPropertyTree and the host services that every other member uses.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Runtime.InteropServices;

namespace DradeVik.Windows.Forms.Design
{
    public class PropertyTreeDesigner : ControlDesigner
    {

        #region Native structs, enums, and PInvoke declarations

        public const int WM_USER = 0x0400;
        public const int WM_REFLECT = WM_USER + 0x1C00;

        #region WindowMessages

        private const int
            WM_MOUSEMOVE = 0x0200,

            WM_LBUTTONDOWN = 0x0201,
            WM_LBUTTONUP = 0x0202,
            WM_LBUTTONDBLCLK = 0x0203,

            WM_RBUTTONDOWN = 0x0204,
            WM_RBUTTONUP = 0x0205,
            WM_RBUTTONDBLCLK = 0x0206;

        #endregion

        #region MouseKeyConstants

        private const int
            MK_CONTROL = 0x0008;

        #endregion

        #region Treeview messages and constants

        /// <summary>
        /// TVM_HITTEST works out to 0x1100 + 17 = 0x1111, and TVHT_ONITEM combines 0x2 | 0x4 | 0x40
        /// = 0x46.
        /// </summary>
        private const int
            TV_FIRST = 0x1100,

            TVM_HITTEST = TV_FIRST + 17,

            TVHT_NOWHERE = 0x0001,
            TVHT_ONITEMICON = 0x0002,
            TVHT_ONITEMLABEL = 0x0004,
            TVHT_ONITEMSTATEICON = 0x0040,
            TVHT_ONITEM = TVHT_ONITEMICON | TVHT_ONITEMLABEL | TVHT_ONITEMSTATEICON,

            TVHT_ONITEMINDENT = 0x0008,
            TVHT_ONITEMBUTTON = 0x0010,
            TVHT_ONITEMRIGHT = 0x0020,
            TVHT_ABOVE = 0x0100,
            TVHT_BELOW = 0x0200,
            TVHT_TORIGHT = 0x0400,
            TVHT_TOLEFT = 0x0800;

        [Flags]
        private enum NodePart
        {
            Nowhere = TVHT_NOWHERE,
            OnItemIcon = TVHT_ONITEMICON,
            OnItemLabel = TVHT_ONITEMLABEL,
            OnItemStateIcon = TVHT_ONITEMSTATEICON,
            OnItem = TVHT_ONITEM,

            OnItemIndent = TVHT_ONITEMINDENT,
            OnItemButton = TVHT_ONITEMBUTTON,
            OnItemRight = TVHT_ONITEMRIGHT,
            Above = TVHT_ABOVE,
            Below = TVHT_BELOW,
            ToRight = TVHT_TORIGHT,
            ToLeft = TVHT_TOLEFT
        }

        private struct POINT
        {
            public int x;
            public int y;
        }

        /// <summary>
        /// The field order must match the native tree-view hit-test structure: a point, the flags,
        /// then the item handle.
        /// </summary>
        private struct TVHITTESTINFO
        {
            public POINT pt;
            public int flags;
            public IntPtr hItem;
        }

        /// <summary>
        /// Passing the struct by ref sends a pointer, so the tree view can write flags and hItem
        /// back into it.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern int SendMessage(IntPtr hWnd, int msg, int wParam, ref TVHITTESTINFO hti);

        #endregion

        #endregion

        #region Private Data

        /// <summary>
        /// The verb order matters: UpdateMenuCommands enables verbs by index 0, 1 and 2.
        /// </summary>
        private DesignerVerbCollection mVerbs;
        private PropertyTree mPropertyTree = null;
        private IDesignerHost mDesignerHost = null;
        private ISelectionService mSelectionService = null;
        private IToolboxService mToolboxService = null;
        private IMenuCommandService mMenuService;
        /// <summary>
        /// The pane under the cursor during a toolbox drag; set by OnDragOver and read by
        /// OnDragDrop.
        /// </summary>
        private PaneNode mTargetPaneNode = null;
        private bool mMouseDown;
        private bool mIsDragging;
        private PaneNode mDragPaneNode;
        private PaneNode mDropTargetNode;
        /// <summary>
        /// The client point where the left button went down; any mouse-move to a different point
        /// starts a node drag.
        /// </summary>
        private Point mDragPt;

        #endregion Private Data

        public PropertyTreeDesigner()
        {
            mVerbs = new DesignerVerbCollection();
            mVerbs.Add(new DesignerVerb("Add PropertyPane", new EventHandler(OnAddPane)));
            mVerbs.Add(new DesignerVerb("Add PropertyPane as child", new EventHandler(OnAddPaneAsChild)));
            mVerbs.Add(new DesignerVerb("Remove PropertyPane", new EventHandler(OnRemovePane)));
            // Remove PropertyPane starts disabled until UpdateMenuCommands sees a selected pane.
            mVerbs[2].Enabled = false;
            mIsDragging = false;
            mMouseDown = false;
            mDragPaneNode = null;
            mDropTargetNode = null;
            // An off-screen sentinel, so no real press point matches it before the first
            // button-down.
            mDragPt.X = -10000;
            mDragPt.Y = -10000;
        }

        /// <summary>
        /// Returns every pane below the root, depth-first and in tree order, so the host treats
        /// them as part of this control; it depends on Initialize having set mPropertyTree.
        /// </summary>
        public override ICollection AssociatedComponents
        {
            get
            {
                ArrayList list = new ArrayList();
                foreach (PaneNode node in GetAllChildPaneNodes(mPropertyTree.mRootPaneNode))
                {
                    list.Add(node.PropertyPane);
                }
                return list;
            }
        }

        public override DesignerVerbCollection Verbs
        {
            get
            {
                return mVerbs;
            }
        }

        public override void Initialize(IComponent component)
        {
            base.Initialize(component);

            // If the control is not a PropertyTree, mPropertyTree and the service fields stay
            // null.
            if (Control is PropertyTree)
            {
                mPropertyTree = (PropertyTree)Control;
                mPropertyTree.PaneActivated += new PropertyTree.PaneActivatedEventHandler(OnPaneActivated);
                mDesignerHost = (IDesignerHost)GetService(typeof(IDesignerHost));
                mSelectionService = (ISelectionService)GetService(typeof(ISelectionService));
                mToolboxService = (IToolboxService)GetService(typeof(IToolboxService));
                mMenuService = (IMenuCommandService)GetService(typeof(IMenuCommandService));

                // AllowDrop plus EnableDragDrop routes drag events from the tree to OnDragEnter,
                // OnDragOver and OnDragDrop.
                mPropertyTree.AllowDrop = true;
                EnableDragDrop(true);
            }
        }

        public override SelectionRules SelectionRules
        {
            get
            {
                return SelectionRules.Moveable | SelectionRules.Visible | SelectionRules.TopSizeable |
                    SelectionRules.BottomSizeable | SelectionRules.LeftSizeable | SelectionRules.RightSizeable;
            }
        }

        /// <summary>
        /// Adds a new pane next to the selected one, under that pane's Parent; with no selection,
        /// or no Parent, it goes into the tree's top-level PaneNodes.
        /// </summary>
        public void OnAddPane(object sender, EventArgs e)
        {
            string newName = GenerateNewPaneName();

            PaneNode origNode = mPropertyTree.SelectedPaneNode;
            PaneNode newParentNode = null;
            if (origNode != null)
                newParentNode = origNode.Parent;

            // Creating the pane through the designer host registers it as a named component on the
            // design surface; Text is set to the same generated name.
            PropertyPane pane = mDesignerHost.CreateComponent(typeof(PropertyPane), newName) as PropertyPane;
            pane.Text = newName;

            PaneNode node = null;
            if (newParentNode == null)
                node = mPropertyTree.PaneNodes.Add(pane);
            else
                node = newParentNode.PaneNodes.Add(pane);
            mPropertyTree.SelectedPaneNode = node;
        }

        /// <summary>
        /// Adds a new pane as a child of the selected pane, or at the top level if nothing is
        /// selected.
        /// </summary>
        public void OnAddPaneAsChild(object sender, EventArgs e)
        {
            string newName = GenerateNewPaneName();

            PaneNode origNode = mPropertyTree.SelectedPaneNode;

            PropertyPane pane = mDesignerHost.CreateComponent(typeof(PropertyPane), newName) as PropertyPane;
            pane.Text = newName;

            PaneNode node = null;
            if (origNode == null)
                node = mPropertyTree.PaneNodes.Add(pane);
            else
                node = origNode.PaneNodes.Add(pane);
            mPropertyTree.SelectedPaneNode = node;
        }

        /// <summary>
        /// Destroys every descendant's component, then the selected pane's component, then detaches
        /// the node from its parent; it needs a selected node with a Parent.
        /// </summary>
        public void OnRemovePane(object sender, EventArgs e)
        {
            PaneNode origPaneNode = mPropertyTree.SelectedPaneNode;

            foreach (PaneNode pn in GetAllChildPaneNodes(origPaneNode))
            {
                mDesignerHost.DestroyComponent(pn.PropertyPane);
            }
            mDesignerHost.DestroyComponent(origPaneNode.PropertyPane);
            origPaneNode.Parent.PaneNodes.Remove(origPaneNode);
        }

        public void OnPaneActivated(PropertyTree sender, PaneSelectionEventArgs psea)
        {
            UpdateMenuCommands();
        }

        /// <summary>
        /// Walks up from target through its ancestors; for A &gt; B &gt; C, IsParent(A, C) checks
        /// B, then finds A and returns true.
        /// </summary>
        protected bool IsParent(TreeNode drag, TreeNode target)
        {
            if (target.Parent != null)
            {
                if (target.Parent == drag)
                    return true;
                else
                    return IsParent(drag, target.Parent);
            }
            return false;
        }

        /// <summary>
        /// Moves a node within the tree: when dropAsChild is set it becomes the target's first
        /// child, otherwise it goes to the target's index in the target's parent collection.
        /// </summary>
        protected void DoDragDrop(PaneNode dragPaneNode, PaneNode dropTargetNode, bool dropAsChild)
        {
            if (dragPaneNode == null || dropTargetNode == null) return;
            if (dragPaneNode == dropTargetNode) return;
            // Dropping a node into its own subtree would cut that subtree off from the tree, so
            // such a drop is refused with a message.
            if (IsParent(dragPaneNode.TreeNode, dropTargetNode.TreeNode))
            {
                MessageBox.Show(
                      "Cannot drop " + dragPaneNode.Text + " onto " + dropTargetNode.Text + ".\n\n" +
                      dragPaneNode.Text + " is an ancestor of " + dropTargetNode.Text + ".",
                      "Drag-drop error",
                      MessageBoxButtons.OK,
                      MessageBoxIcon.Error);
                return;
            }

            int newIndex;
            PaneNodeCollection newCollection;
            if (dropAsChild)
            {
                newCollection = dropTargetNode.PaneNodes;
                newIndex = 0;
            }
            else
            {
                newCollection = dropTargetNode.Parent.PaneNodes;
                // The target's index is read before the dragged node is removed, so it is the
                // position from before the move.
                newIndex = dropTargetNode.Index;
            }
            // The host is told before the collection changes and again afterwards, so the designer
            // can record and serialize the change.
            RaiseComponentChanging(TypeDescriptor.GetProperties(typeof(PropertyTree))["PaneNodes"]);
            dragPaneNode.Parent.PaneNodes.Remove(dragPaneNode);
            dragPaneNode.IndexInternal = newIndex;
            newCollection.Add(dragPaneNode);

            mPropertyTree.SelectedPaneNode = dragPaneNode;

            //Notify the designer host that the wrappedtree changed.
            // Passing null for the old and new values only reports that PaneNodes changed, so the
            // host re-reads the property.
            RaiseComponentChanged(TypeDescriptor.GetProperties(typeof(PropertyTree))["PaneNodes"], null, null);
        }

        /// <summary>
        /// Asks the native tree view what lies under a client point and checks the
        /// TVHT_ONITEMBUTTON bit (0x10), which marks the expand/collapse button.
        /// </summary>
        private bool IsOnPlusMinus(Point pt)
        {
            TVHITTESTINFO info = new TVHITTESTINFO();
            info.pt.x = pt.X;
            info.pt.y = pt.Y;
            SendMessage(mPropertyTree.TreeView.Handle, TVM_HITTEST, 0, ref info);
            return (info.flags & TVHT_ONITEMBUTTON) != 0;
        }

        /// <summary>
        /// Makes the PropertyTree itself the selected component if it is not already, replacing any
        /// other selection.
        /// </summary>
        private void EnsureSelected()
        {
            if (!mSelectionService.GetComponentSelected(mPropertyTree))
            {
                ArrayList list = new ArrayList();
                list.Add(mPropertyTree);
                mSelectionService.SetSelectedComponents(list, SelectionTypes.Replace);
            }
        }

        /// <summary>
        /// Handles mouse messages itself only once the tree view's window exists and when the
        /// message targets the tree view or the PropertyTree; everything else goes to the base
        /// designer.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            /* Only try to process messages */
            if (mPropertyTree.TreeView.Created)
            {
                // Every handled case ends in the return below, so none of them reaches the final
                // base.WndProc as well.
                if (m.HWnd == mPropertyTree.TreeView.Handle || m.HWnd == mPropertyTree.Handle)
                {
                    /* Get the 'client' x and y coordinates from the Windows message */
                    Point pt;
                    TreeNode treeNode;

                    switch (m.Msg)
                    {
                        // The client x and y come from the low and high 16 bits of LParam, which
                        // Point(int) splits as signed values.
                        case WM_LBUTTONDOWN:
                            pt = new Point(m.LParam.ToInt32());
                            treeNode = mPropertyTree.TreeView.GetNodeAt(pt);
                            EnsureSelected();
                            if (treeNode != null)
                            {
                                mPropertyTree.SelectPaneByNode(treeNode);
                                // A press on the plus/minus button toggles the node as well as
                                // selecting its pane.
                                if (IsOnPlusMinus(pt))
                                {
                                    treeNode.Toggle();
                                }

                                /* Drag-Drop information */
                                mMouseDown = true;
                                mIsDragging = false;
                                mDragPaneNode = mPropertyTree.SelectedPaneNode;
                                // Drag state is recorded only when the press lands on a node.
                                mDragPt = new Point(m.LParam.ToInt32());
                            }
                            // BaseWndProc hands the message to the control's own window procedure
                            // instead of the designer's default handling.
                            BaseWndProc(ref m);
                            break;

                        case WM_MOUSEMOVE:
                            // A drag begins on any change of position while the button is held;
                            // there is no distance threshold.
                            if (mMouseDown && mDragPaneNode != null)
                            {
                                if (!mDragPt.Equals(new Point(m.LParam.ToInt32())))
                                {
                                    mIsDragging = true;
                                    PaneNode newDropTargetNode = mPropertyTree.GetPaneNodeAt(new Point(m.LParam.ToInt32()));
                                    // The highlight moves only when the node under the cursor
                                    // changes, which avoids repainting on every move.
                                    if (newDropTargetNode != mDropTargetNode)
                                    {
                                        if (mDropTargetNode != null)
                                            DropHilite(mDropTargetNode, false);
                                        if (newDropTargetNode != null)
                                            DropHilite(newDropTargetNode, true);
                                        mDropTargetNode = newDropTargetNode;
                                    }
                                }
                            }
                            base.WndProc(ref m);
                            break;

                        case WM_LBUTTONUP:
                            if (mIsDragging)
                            {
                                // MK_CONTROL (0x8) in WParam means Ctrl was held at release: the
                                // node is dropped as a child; otherwise it is dropped as a sibling
                                // at the target's position.
                                bool ctrlDown = (((int)m.WParam & MK_CONTROL) != 0);
                                DoDragDrop(mDragPaneNode, mDropTargetNode, ctrlDown);
                                if (mDropTargetNode != null)
                                    DropHilite(mDropTargetNode, false);
                            }
                            // Drag state is cleared on every button-up, whether or not a drag took
                            // place.
                            mMouseDown = false;
                            mIsDragging = false;
                            mDragPaneNode = null;
                            mDropTargetNode = null;
                            base.WndProc(ref m);
                            break;

                        case WM_RBUTTONDOWN:
                            BaseWndProc(ref m);
                            break;
                        case WM_RBUTTONUP:
                            pt = new Point(m.LParam.ToInt32());
                            // pt is relative to whichever window received the message, so it is
                            // converted to screen coordinates through that same control for the
                            // context menu.
                            Point ptScr = (m.HWnd == mPropertyTree.TreeView.Handle ? (Control)mPropertyTree.TreeView : mPropertyTree).PointToScreen(pt);
                            treeNode = mPropertyTree.TreeView.GetNodeAt(pt);
                            mPropertyTree.SelectPaneByNode(treeNode);
                            EnsureSelected();
                            mMenuService.ShowContextMenu(MenuCommands.SelectionMenu, ptScr.X, ptScr.Y);
                            BaseWndProc(ref m);
                            break;
                        default:
                            base.WndProc(ref m);
                            break;
                    }
                    return;
                }
            }
            base.WndProc(ref m);
        }

        protected void SelectPane(PaneNode pane)
        {
            mSelectionService.SetSelectedComponents(new object[] { pane.PropertyPane }, SelectionTypes.Replace);
        }


        /// <summary>
        /// Add PropertyPane stays enabled, while adding a child and removing need a selected pane.
        /// </summary>
        protected void UpdateMenuCommands()
        {
            if (mPropertyTree.SelectedPaneNode == null)
            {
                Verbs[0].Enabled = true;
                Verbs[1].Enabled = false;
                Verbs[2].Enabled = false;
                return;
            }

            Verbs[0].Enabled = true;
            Verbs[1].Enabled = true;
            Verbs[2].Enabled = true;
        }

        /// <summary>
        /// point is in screen coordinates; returning true for points inside the tree view passes
        /// the click to the control, so nodes can be clicked at design time.
        /// </summary>
        protected override bool GetHitTest(Point point)
        {
            Point p = mPropertyTree.TreeView.PointToClient(point);

            if (mPropertyTree.TreeView.ClientRectangle.Contains(p))
                return true;

            return false;
        }

        protected override void OnDragDrop(DragEventArgs de)
        {
            base.OnDragDrop(de);

            // Only toolbox items are handled here; any other dropped data is ignored.
            if (mToolboxService.IsToolboxItem(de.Data, mDesignerHost))
            {
                PaneNodeCollection collection = null;
                if (mTargetPaneNode == null)
                    collection = mPropertyTree.PaneNodes;
                else
                {
                    // KeyState bit 8 is Ctrl: with Ctrl held the new pane becomes a child of the
                    // target, otherwise a sibling; with no target it goes to the top level.
                    if ((de.KeyState & MK_CONTROL) != 0)
                        collection = mTargetPaneNode.PaneNodes;
                    else
                        collection = mTargetPaneNode.Parent.PaneNodes;
                    DropHilite(mTargetPaneNode, false);
                }

                ToolboxItem item = mToolboxService.DeserializeToolboxItem(de.Data, mDesignerHost);
                // Type.GetType returns null for a type it cannot load by name, and
                // IsAssignableFrom(null) returns false, so that case also shows the first message.
                Type type = Type.GetType(item.TypeName);
                if (!typeof(PropertyPane).IsAssignableFrom(type))
                {
                    MessageBox.Show("You can only add classes that derive from PropertyPane to the PropertyTree.");
                    return;
                }
                if (typeof(SharedPropertyPane).IsAssignableFrom(type))
                {
                    MessageBox.Show("You cannot add classes that derive from SharedPropertyPane to the PropertyTree at design-time.");
                    return;
                }

                //Generate Unique name.
                string newName = GenerateNewPaneName();
                PropertyPane pane = mDesignerHost.CreateComponent(type, newName) as PropertyPane;
                pane.Text = newName;
                // The PaneNodes change is wrapped in changing and changed notifications, as in
                // DoDragDrop.
                RaiseComponentChanging(TypeDescriptor.GetProperties(typeof(PropertyTree))["PaneNodes"]);
                PaneNode node = collection.Add(pane);
                mPropertyTree.SelectedPaneNode = node;
                // Tells the toolbox that its selected item has been used.
                mToolboxService.SelectedToolboxItemUsed();

                //Notify the designer host that the wrappedtree changed.
                RaiseComponentChanged(TypeDescriptor.GetProperties(typeof(PropertyTree))["PaneNodes"], null, null);
            }
            // Cleared so the next drag begins with no target.
            mTargetPaneNode = null;
        }

        protected override void OnDragEnter(DragEventArgs de)
        {
            base.OnDragEnter(de);
            IDataObject obj = de.Data;

            // Accepts only toolbox items whose type loads and derives from PropertyPane but not
            // from SharedPropertyPane; these get the Copy effect and everything else gets None.
            if (!mToolboxService.IsToolboxItem(obj))
            {
                de.Effect = DragDropEffects.None;
                return;
            }
            ToolboxItem item = mToolboxService.DeserializeToolboxItem(obj);
            Type type = Type.GetType(item.TypeName);
            if (type == null)
            {
                de.Effect = DragDropEffects.None;
                return;
            }

            if (typeof(PropertyPane).IsAssignableFrom(type) &&
                !typeof(SharedPropertyPane).IsAssignableFrom(type))
            {
                de.Effect = DragDropEffects.Copy;
                return;
            }
            de.Effect = DragDropEffects.None;
        }

        protected override void OnDragOver(DragEventArgs de)
        {
            base.OnDragOver(de);
            // The drag position arrives in screen coordinates and is converted to tree-view client
            // coordinates before the node lookup.
            Point pt = mPropertyTree.TreeView.PointToClient(new Point(de.X, de.Y));
            PaneNode newPaneNode = mPropertyTree.GetPaneNodeAt(pt);
            // Highlights change only when the pane under the cursor changes; moving within the
            // same node leaves them as they are.
            if (newPaneNode != mTargetPaneNode)
            {
                if (newPaneNode != null)
                    DropHilite(newPaneNode, true);
                if (mTargetPaneNode != null)
                    DropHilite(mTargetPaneNode, false);
            }
            mTargetPaneNode = newPaneNode;
        }

        /// <summary>
        /// Shows or clears the drop highlight; clearing restores the tree view's colours, not any
        /// colours the node had before.
        /// </summary>
        protected void DropHilite(PaneNode paneNode, bool hilite)
        {
            if (paneNode.TreeNode != null)
            {
                if (hilite)
                {
                    paneNode.TreeNode.BackColor = SystemColors.Highlight;
                    paneNode.TreeNode.ForeColor = SystemColors.HighlightText;
                }
                else
                {
                    paneNode.TreeNode.BackColor = mPropertyTree.TreeView.BackColor;
                    paneNode.TreeNode.ForeColor = mPropertyTree.TreeView.ForeColor;
                }
            }
        }

        /// <summary>
        /// Tries ppPane1, ppPane2 and so on until the reference service finds no component with
        /// that name; if ppPane1 and ppPane2 exist, it returns ppPane3.
        /// </summary>
        protected string GenerateNewPaneName()
        {
            int intPaneNum = 1;
            bool nameExists;
            string prefix = "ppPane";
            IReferenceService rs = GetService(typeof(IReferenceService)) as IReferenceService;
            string newName;

            do
            {
                /* Create New unique Pane Name for pane */
                newName = prefix + intPaneNum.ToString();
                nameExists = (rs.GetReference(newName) != null);
                intPaneNum++;
            } while (nameExists);

            return newName;
        }

        #region Private convenience methods
        /// <summary>
        /// Collects all descendants of paneNode, excluding the node itself, depth-first: for A with
        /// children B (which has child C) and D, it returns B, C, D.
        /// </summary>
        private PaneNode[] GetAllChildPaneNodes(PaneNode paneNode)
        {
            ArrayList al = new ArrayList();
            GetAllChildPaneNodesHlpr(paneNode, al);
            PaneNode[] arr = new PaneNode[al.Count];
            al.CopyTo(arr);
            return arr;
        }
        private void GetAllChildPaneNodesHlpr(PaneNode parent, ArrayList childNodes)
        {
            foreach (PaneNode paneNode in parent.PaneNodes)
            {
                childNodes.Add(paneNode);
                GetAllChildPaneNodesHlpr(paneNode, childNodes);
            }
        }
        #endregion

        /// <summary>
        /// Refreshes the verbs' enabled state before the context menu is shown.
        /// </summary>
        protected override void OnContextMenu(int x, int y)
        {
            UpdateMenuCommands();
        }
    }
}
