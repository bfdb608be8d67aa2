namespace DradeVik.Windows.Forms
{
  using System;

  /// <summary>
  /// Names the node whose pane the PropertyTree has just shown.
  /// </summary>
  public class PaneSelectionEventArgs : EventArgs
  {
    public PaneSelectionEventArgs(PaneNode newPaneNode)
    {
      mNewPaneNode = newPaneNode;
    }

    public PaneNode NewPaneNode
    {
      get { return mNewPaneNode; }
    }

    private readonly PaneNode mNewPaneNode;
  }
}
