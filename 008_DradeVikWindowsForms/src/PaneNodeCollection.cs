namespace DradeVik.Windows.Forms
{
  using System.Collections;
  using System.Collections.Generic;

  /// <summary>
  /// The child nodes of one PaneNode, kept in Index order. Every add or remove numbers the nodes
  /// 0..Count-1 again, and setting the parent puts the node into the visible tree when the owner
  /// is there already (see PaneNode.ParentInternal).
  /// </summary>
  public class PaneNodeCollection : IEnumerable
  {
    internal PaneNodeCollection(PaneNode owner)
    {
      mOwner = owner;
    }

    public int Count
    {
      get { return mNodes.Count; }
    }

    public PaneNode this[int index]
    {
      get { return mNodes[index]; }
    }

    /// <summary>
    /// Appends the pane after the existing nodes.
    /// </summary>
    public PaneNode Add(PropertyPane pane)
    {
      return Add(pane, mNodes.Count, pane.ImageIndex, pane.SelectedImageIndex);
    }

    /// <summary>
    /// The form designer's call: the pane's node goes to position index with the given images
    /// (-1 takes the tree's default image).
    /// </summary>
    public PaneNode Add(PropertyPane pane, int index, int imageIndex, int selectedImageIndex)
    {
      PaneNode node = pane.PaneNode;
      node.IndexInternal = index;
      node.ImageIndex = imageIndex;
      node.SelectedImageIndex = selectedImageIndex;
      return Add(node);
    }

    /// <summary>
    /// Inserts the node at the position its Index names (clamped to the ends).
    /// </summary>
    public PaneNode Add(PaneNode node)
    {
      int position = node.Index;
      if (position < 0 || position > mNodes.Count)
        position = mNodes.Count;
      mNodes.Insert(position, node);
      Renumber();
      node.ParentInternal = mOwner;
      return node;
    }

    public void Remove(PaneNode node)
    {
      if (!mNodes.Remove(node))
        return;
      node.ParentInternal = null;
      Renumber();
    }

    public void Clear()
    {
      while (mNodes.Count > 0)
        Remove(mNodes[mNodes.Count - 1]);
    }

    public IEnumerator GetEnumerator()
    {
      // A copy, so a loop may remove the nodes it visits.
      return new List<PaneNode>(mNodes).GetEnumerator();
    }

    private void Renumber()
    {
      for (int i = 0; i < mNodes.Count; i++)
        mNodes[i].IndexInternal = i;
    }

    private readonly PaneNode mOwner;
    private readonly List<PaneNode> mNodes = new List<PaneNode>();
  }
}
