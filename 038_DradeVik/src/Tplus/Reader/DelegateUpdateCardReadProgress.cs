using System;

namespace Tplus.Reader
{
    /// <summary>
    /// When card is processed, some extra information can be passed as parameter event
    /// </summary>
    public delegate void DelegateUpdateCardReadProgress(int step, String info);
}
