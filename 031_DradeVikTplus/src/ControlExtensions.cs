/*
 * Adds WinForms helpers: one maps client coordinates to positions relative to the screen
 * showing the control, one runs an action on the control's UI thread, one collects pending
 * ErrorProvider texts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DradeVik.Tplus
{
  public static class ControlExtensions
  {
    /// <summary>
    /// Returns the coordinates to point on current screen
    /// </summary>
    /// <param name="location">location relative to the control (client coordinates)</param>
    public static Point PointToCurrentScreen(this Control self, Point location)
    {
      var rect = Screen.FromControl(self).Bounds;
      var local = self.PointToScreen(location);

      // Subtracts the screen origin. A point at (2000, 100) on a screen whose bounds start at
      // (1920, 0) gives (80, 100).
      return new Point(local.X - rect.X, local.Y - rect.Y);
    }

    public static void InvokeOnUiThreadIfRequired(this Control control, Action action)
    {
      // The action is skipped silently while the control is disposing, after it is disposed or
      // before it has a handle.
      if (control.Disposing || control.IsDisposed || !control.IsHandleCreated)
        return;

      if (control.InvokeRequired)
      {
        // BeginInvoke only queues the action, so the caller does not wait. On the UI thread the
        // action runs synchronously instead.
        control.BeginInvoke(action);
      }
      else
      {
        action();
      }
    }

    /// <summary>
    /// True when an ErrorProvider error text is set on any control of controlType (or derived)
    /// inside container, at any depth.
    /// </summary>
    public static bool ErrorsinErrorProviderPending(this Control container, Type controlType, ErrorProvider errorProvider)
    {
      string message;
      return ErrorsinErrorProviderPending(container, controlType, errorProvider, out message);
    }

    /// <summary>
    /// As above; message gets the pending error texts, one a line (empty when there are none).
    /// </summary>
    public static bool ErrorsinErrorProviderPending(this Control container, Type controlType, ErrorProvider errorProvider, out string message)
    {
      var errors = new List<string>();
      CollectErrors(container, controlType, errorProvider, errors);
      message = string.Join(Environment.NewLine, errors);
      return errors.Count > 0;
    }

    private static void CollectErrors(Control parent, Type controlType, ErrorProvider errorProvider, List<string> errors)
    {
      foreach (Control control in parent.Controls)
      {
        if (controlType.IsInstanceOfType(control))
        {
          string error = errorProvider.GetError(control);
          if (!string.IsNullOrEmpty(error))
            errors.Add(error);
        }
        CollectErrors(control, controlType, errorProvider, errors);
      }
    }
  }
}
