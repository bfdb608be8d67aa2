namespace DradeVik.Windows.Forms
{
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;
  using DradeVik.Windows.Forms.Design;

  /// <summary>
  /// A settings control: a tree of panes on the left, a splitter, and on the right the pane of
  /// the selected node. Panes are added through PaneNodes (top level) and PropertyPane.PaneNodes
  /// (below a pane). Selecting a node, by mouse or through SelectedPaneNode, shows its pane and
  /// raises PaneActivated.
  /// </summary>
  [Designer(typeof(PropertyTreeDesigner))]
  public class PropertyTree : UserControl, ISupportInitialize
  {
    public delegate void PaneActivatedEventHandler(PropertyTree sender, PaneSelectionEventArgs psea);

    public event PaneActivatedEventHandler PaneActivated;

    public PropertyTree()
    {
      mRootPaneNode = new PaneNode(this);

      mPaneHost = new Panel();
      mPaneHost.Dock = DockStyle.Fill;

      mSplitter = new Splitter();
      mSplitter.Dock = DockStyle.Left;
      mSplitter.BackColor = SystemColors.Control;

      mTreeView = new TreeView();
      mTreeView.Dock = DockStyle.Left;
      mTreeView.Width = 150;
      mTreeView.HideSelection = false;
      mTreeView.AfterSelect += new TreeViewEventHandler(OnTreeViewAfterSelect);

      // Fill first, then the docked-left pair, so the tree stays leftmost.
      Controls.Add(mPaneHost);
      Controls.Add(mSplitter);
      Controls.Add(mTreeView);
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public PaneNodeCollection PaneNodes
    {
      get { return mRootPaneNode.PaneNodes; }
    }

    [Browsable(false)]
    public TreeView TreeView
    {
      get { return mTreeView; }
    }

    public ImageList ImageList
    {
      get { return mTreeView.ImageList; }
      set { mTreeView.ImageList = value; }
    }

    public int ImageIndex
    {
      get { return mTreeView.ImageIndex; }
      set { mTreeView.ImageIndex = value; }
    }

    public int Indent
    {
      get { return mTreeView.Indent; }
      set { mTreeView.Indent = value; }
    }

    public bool ShowLines
    {
      get { return mTreeView.ShowLines; }
      set { mTreeView.ShowLines = value; }
    }

    public bool ShowPlusMinus
    {
      get { return mTreeView.ShowPlusMinus; }
      set { mTreeView.ShowPlusMinus = value; }
    }

    public bool ShowRootLines
    {
      get { return mTreeView.ShowRootLines; }
      set { mTreeView.ShowRootLines = value; }
    }

    /// <summary>
    /// The splitter's x position, which is the width of the tree.
    /// </summary>
    public int SplitterLeft
    {
      get { return mTreeView.Width; }
      set { mTreeView.Width = value; }
    }

    public Color SplitterColor
    {
      get { return mSplitter.BackColor; }
      set { mSplitter.BackColor = value; }
    }

    /// <summary>
    /// The node whose pane is shown. Setting a node shows its pane, selects its tree item and
    /// raises PaneActivated; setting null hides the pane.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public PaneNode SelectedPaneNode
    {
      get { return mSelectedPaneNode; }
      set
      {
        if (value != mSelectedPaneNode)
          ActivatePane(value);
      }
    }

    /// <summary>
    /// The node of the tree item at pt (tree view client coordinates), or null.
    /// </summary>
    public PaneNode GetPaneNodeAt(Point pt)
    {
      TreeNode treeNode = mTreeView.GetNodeAt(pt);
      return treeNode == null ? null : treeNode.Tag as PaneNode;
    }

    /// <summary>
    /// Shows the pane of the node that owns treeNode; null does nothing.
    /// </summary>
    public void SelectPaneByNode(TreeNode treeNode)
    {
      if (treeNode != null)
        SelectedPaneNode = treeNode.Tag as PaneNode;
    }

    /// <summary>
    /// True between BeginInit and EndInit: nodes added then reach the tree view at EndInit.
    /// </summary>
    internal bool IsInitializing
    {
      get { return mInitializing; }
    }

    /// <summary>
    /// Makes child's tree item at its Index under parent's item (the root's items are the tree
    /// view's own), and puts its pane, hidden, on the pane side. Setting child.TreeNode then
    /// brings in child's own children.
    /// </summary>
    internal void AddPaneNodeToTree(PaneNode parent, PaneNode child)
    {
      if (child.TreeNode != null)
        return;
      TreeNodeCollection items;
      if (parent == mRootPaneNode)
        items = mTreeView.Nodes;
      else if (parent.TreeNode != null)
        items = parent.TreeNode.Nodes;
      else
        return;

      TreeNode treeNode = new TreeNode(child.Text);
      treeNode.Tag = child;
      treeNode.ImageIndex = child.ImageIndex;
      treeNode.SelectedImageIndex = child.SelectedImageIndex;
      int position = child.Index;
      if (position < 0 || position > items.Count)
        position = items.Count;
      items.Insert(position, treeNode);

      PropertyPane pane = child.PropertyPane;
      if (pane != null && pane.Parent != mPaneHost)
      {
        pane.Visible = child == mSelectedPaneNode;
        pane.Dock = DockStyle.Fill;
        mPaneHost.Controls.Add(pane);
      }
      child.TreeNode = treeNode;
    }

    /// <summary>
    /// Takes node's item (and, through node.TreeNode, its children's) out of the tree view and
    /// its pane off the pane side. A removed selected node leaves nothing selected.
    /// </summary>
    internal void RemovePaneNodeFromTree(PaneNode node)
    {
      if (node == mSelectedPaneNode)
        ActivatePane(null);
      if (node.TreeNode != null)
        node.TreeNode.Remove();
      if (node.PropertyPane != null && node.PropertyPane.Parent == mPaneHost)
        mPaneHost.Controls.Remove(node.PropertyPane);
      node.TreeNode = null;
    }

    public void BeginInit()
    {
      mInitializing = true;
    }

    public void EndInit()
    {
      mInitializing = false;
      mTreeView.BeginUpdate();
      foreach (PaneNode node in mRootPaneNode.PaneNodes)
        AddPaneNodeToTree(mRootPaneNode, node);
      mTreeView.EndUpdate();
    }

    private void ActivatePane(PaneNode node)
    {
      if (mSelectedPaneNode != null && mSelectedPaneNode.PropertyPane != null)
        mSelectedPaneNode.PropertyPane.Visible = false;
      mSelectedPaneNode = node;
      if (node == null)
        return;

      if (node.TreeNode != null && mTreeView.SelectedNode != node.TreeNode)
      {
        mSelecting = true;
        mTreeView.SelectedNode = node.TreeNode;
        mSelecting = false;
      }
      if (node.PropertyPane != null)
      {
        node.PropertyPane.Visible = true;
        node.PropertyPane.BringToFront();
      }
      if (PaneActivated != null)
        PaneActivated(this, new PaneSelectionEventArgs(node));
    }

    private void OnTreeViewAfterSelect(object sender, TreeViewEventArgs e)
    {
      if (mSelecting)
        return;
      PaneNode node = e.Node == null ? null : e.Node.Tag as PaneNode;
      if (node != mSelectedPaneNode)
        ActivatePane(node);
    }

    internal PaneNode mRootPaneNode;
    private PaneNode mSelectedPaneNode;
    private bool mInitializing;
    private bool mSelecting;

    private readonly TreeView mTreeView;
    private readonly Splitter mSplitter;
    private readonly Panel mPaneHost;
  }
}
