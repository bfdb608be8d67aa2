namespace DradeVik.Windows.Forms
{
  using System;
  using System.Windows.Forms;

  public class PaneNode : IComparable
  {
    internal PaneNode(PropertyTree grandPooBah)
    {
      mPropertyTree = grandPooBah;
      mPropertyPane = null;
      mbIsShared = false;
      mText = "";
      mNodes = new PaneNodeCollection(this);
    }

    internal PaneNode()
    {
      mPropertyTree = null;
      mPropertyPane = null;
      mbIsShared = false;
      mText = "";
      mNodes = new PaneNodeCollection(this);
      mIsDummy = true;
    }

    internal PaneNode(PropertyPane pane)
    {
      mPropertyPane = pane;
      mText = pane.Text;
      mPaneInstanceData = null;
      mbIsShared = false;
      mNodes = new PaneNodeCollection(this);
      // Links the pane back to this node, so the pane must not be null.
      mPropertyPane.PaneNodeInternal = this;
    }

    internal PaneNode(Type sharedPaneType, Object data)
    {
      mPropertyPane = null;
      mbIsShared = true;
      mSharedPaneType = sharedPaneType;
      mPaneInstanceData = data;

      // Shared nodes start at -1. The other constructors leave the index at 0.
      mIndex = -1;
      mNodes = new PaneNodeCollection(this);
    }

    public bool IsShared
    {
      get { return mbIsShared; }
    }

    public PropertyPane PropertyPane
    {
      get { return mPropertyPane; }
    }

    internal PropertyPane PropertyPaneInternal
    {
      get { return mPropertyPane; }
      set { mPropertyPane = value; }
    }

    public Object Data
    {
      get { return mPaneInstanceData; }
    }

    public int Index
    {
      get { return mIndex; }
    }

    internal int IndexInternal
    {
      get { return mIndex; }
      set { mIndex = value; }
    }

    public int ImageIndex
    {
      get { return mImageIndex; }
      set
      {
        mImageIndex = value;
        SyncImageIndex();
      }
    }

    /// <summary>
    /// Before an item exists, the value is only stored.
    /// </summary>
    private void SyncImageIndex()
    {
      if (TreeNode != null)
        TreeNode.ImageIndex = mImageIndex;
    }

    public int SelectedImageIndex
    {
      get { return mSelectedImageIndex; }
      set
      {
        mSelectedImageIndex = value;
        SyncSelectedImageIndex();
      }
    }

    private void SyncSelectedImageIndex()
    {
      if (TreeNode != null)
        TreeNode.SelectedImageIndex = mSelectedImageIndex;
    }

    public bool Expanded
    {
      get { return mExpanded; }
      set
      {
        mExpanded = value;
        SyncExpanded();
      }
    }

    /// <summary>
    /// Changes the stored state without calling Expand or Collapse on the item.
    /// </summary>
    internal bool ExpandedInternal
    {
      get { return mExpanded; }
      set { mExpanded = value; }
    }

    protected void SyncExpanded()
    {
      if (TreeNode != null)
        if (Expanded)
          TreeNode.Expand();
        else
          TreeNode.Collapse();
    }

    public string Text
    {
      get { return mText; }
      set
      {
        mText = value;
        SyncText();
      }
    }

    private void SyncText()
    {
      if (TreeNode != null)
        TreeNode.Text = mText;
    }

    internal TreeNode TreeNode
    {
      get { return mTreeNode; }
      set
      {
        // The old value tells attach from detach. Setting a value while the node is already in
        // that state does nothing.
        TreeNode oldTreeNode = mTreeNode;
        mTreeNode = value;

        // if mTreeNode changed from null to non-null,
        // walk thru all subnodes and add them to the TreeNodeCollection
        if (oldTreeNode == null && mTreeNode != null)
        {
          // Sync subnodes
          foreach (PaneNode childNode in mNodes)
            PropertyTree.AddPaneNodeToTree(this, childNode);

          // This runs after the children are added, so the expand acts on an item that already
          // holds them. Image indices are re-applied here as well.
          SyncExpanded();
          SyncText();
          SyncImageIndex();
          SyncSelectedImageIndex();
        }

        // if mTreeNode changed from a non-null value to a null value
        // walk thru all subnodes and remove them from the the
        // TreeNodeCollection
        else if (oldTreeNode != null && mTreeNode == null)
        {
          foreach (PaneNode childNode in mNodes)
            PropertyTree.RemovePaneNodeFromTree(childNode);
        }
      }
    }

    public PaneNode Parent
    {
      get { return mParent; }
    }

    internal PaneNode ParentInternal
    {
      get { return mParent; }
      set
      {
        PaneNode oldParentNode = mParent;
        PaneNode newParentNode = value;

        // Clearing the parent does nothing when the node has no parent. Otherwise the node leaves
        // the visible tree before mParent is cleared. A new parent adds the node at once only when
        // the parent is in the tree and the tree is not initializing. If not, the node is added
        // later, when the parent's TreeNode is set.
        if (newParentNode == null)
        {
          // just ignore the call if we're at the root level
          // already AND we're already orphaned
          if (oldParentNode != null)
          {
            if (IsInTree)
              oldParentNode.PropertyTree.RemovePaneNodeFromTree(this);

            mParent = value;
          }
        }
        else if (newParentNode != null)
        {
          // no previous parent -- so at this point, just attach
          // the new parent to us
          mParent = value;

          // if the parent node already exists in the TreeNodeCollection,
          // we should add the tree node immediately and autosync
          // our children property pane nodes
          if (newParentNode.IsInTree && PropertyTree != null && PropertyTree.IsInitializing == false)
            newParentNode.PropertyTree.AddPaneNodeToTree(newParentNode, this);
        }
      }
    }

    public PaneNodeCollection PaneNodes
    {
      get { return mNodes; }
    }

    public PropertyTree PropertyTree
    {
      get
      {
        // Only a node built with the tree holds it directly. Other nodes find it through the
        // parent chain, and a parentless node gets null.
        if (mPropertyTree != null) return mPropertyTree;
        else if (Parent != null) return Parent.PropertyTree;
        else return null;
      }
    }

    public Type SharedPaneType
    {
      get { return mSharedPaneType; }
    }

    internal bool IsInTree
    {
      // A node that holds the tree directly counts as in the tree even before its item exists.
      get { return TreeNode != null || mPropertyTree != null; }
    }

    public bool Selected
    {
      get
      {
        if (PropertyTree != null)
          return PropertyTree.SelectedPaneNode == this;
        else
          return false;
      }
    }

    internal bool IsDummy
    {
      get { return mIsDummy; }
    }

    public int CompareTo(object other)
    {
      // Throws when the argument is not a PaneNode. Nodes are ordered by Index: 2 against 5 gives
      // -3, so the first sorts earlier.
      var otherNode = (PaneNode)other;

      return this.Index - otherNode.Index;
    }

    private object mPaneInstanceData;
    private PropertyPane mPropertyPane;

    private Type mSharedPaneType;

    private bool mbIsShared;

    private int mIndex;
    private int mImageIndex;
    private int mSelectedImageIndex;

    private bool mExpanded;
    private string mText;
    private TreeNode mTreeNode;

    private bool mIsDummy;

    private PropertyTree mPropertyTree;
    private PaneNode mParent;
    private PaneNodeCollection mNodes;
  }
}
