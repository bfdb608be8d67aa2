/*
 * Declares the callback shape for reporting card read progress as a step number and a text.
 */
using System;
using System.Collections.Concurrent;
using TachoPlus.SmartCardApi;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Scans;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Commons.Util;
using TachoPlus.Parser;
using TachoPlus.Security.Decrypt.EF_CARD;
using TachoPlus.Security.Encrypt.EF_CARD;
using GaltaFen.DataContract.Calendar;
using GaltaFen.DataContract.ConstatResult;
using ScRes = TachoPlus.SmartCardApi.ScResult;
using ScCtrl = TachoPlus.SmartCardApi.ScController;

namespace Tplus.Reader {
    /// <summary>
    /// Any method that takes an int and a string and returns nothing can be attached.
    /// </summary>
    public delegate void DelegateUpdateCardReadProgress(int step, String text);
}
