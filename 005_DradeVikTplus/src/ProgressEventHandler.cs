/*
 * Signature for ProgressEvent subscribers: the Progress and its percentage.
 */
namespace DradeVik.Tplus
{
    public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);
}
