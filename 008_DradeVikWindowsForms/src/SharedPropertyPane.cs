namespace DradeVik.Windows.Forms
{
  /// <summary>
  /// A pane type whose one instance serves several nodes, each with its own data (see PaneNode's
  /// shared constructor). The tree designer refuses it at design time.
  /// </summary>
  public class SharedPropertyPane : PropertyPane
  {
  }
}
