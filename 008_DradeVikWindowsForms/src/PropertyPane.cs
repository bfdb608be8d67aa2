namespace DradeVik.Windows.Forms
{
  using System.ComponentModel;
  using System.Windows.Forms;

  /// <summary>
  /// One page of a PropertyTree. Each pane owns its node from the start, so child panes can be
  /// added under it (PaneNodes) before or after it is put into a tree. Text and the image indices
  /// are the node's, shown on its tree item.
  /// </summary>
  public class PropertyPane : UserControl, ISupportInitialize
  {
    public PropertyPane()
    {
      // The node links itself back through PaneNodeInternal.
      new PaneNode(this);
    }

    [Browsable(false)]
    public PaneNode PaneNode
    {
      get { return mPaneNode; }
    }

    internal PaneNode PaneNodeInternal
    {
      get { return mPaneNode; }
      set { mPaneNode = value; }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public PaneNodeCollection PaneNodes
    {
      get { return mPaneNode.PaneNodes; }
    }

    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public override string Text
    {
      get { return base.Text; }
      set
      {
        base.Text = value;
        // UserControl's own constructor may set Text before the node exists.
        if (mPaneNode != null)
          mPaneNode.Text = value;
      }
    }

    /// <summary>
    /// True for a pane that fits and scrolls its own content to the host's size (it follows its
    /// parent's Resize itself), so a host has no scrolling of its own to do for it.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool SelfHandleScroll { get; set; }

    public int ImageIndex
    {
      get { return mPaneNode.ImageIndex; }
      set { mPaneNode.ImageIndex = value; }
    }

    public int SelectedImageIndex
    {
      get { return mPaneNode.SelectedImageIndex; }
      set { mPaneNode.SelectedImageIndex = value; }
    }

    // A pane defers nothing while the form designer's code runs; the designer brackets it as it
    // does every ISupportInitialize component.
    public void BeginInit() { }

    public void EndInit() { }

    private PaneNode mPaneNode;
  }
}
