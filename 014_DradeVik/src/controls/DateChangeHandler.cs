/*
 * Declares a callback that receives the sender and the previous and new dates.
 */
using System;

namespace DradeVik.Windows.Forms.Controls
{
    public delegate void DateChangeHandler(object sender, DateTime previousDatime, DateTime dtime);
}
