/*
 * Declares two global-namespace callbacks over a time range: one removes manual corrections, the
 * other replaces event subtypes with a comment.
 */
using System;
using System.Collections.Generic;
using GaltaFen.DataContract.TachoGroups;

public delegate void delegateDeleteManualCorrection(DateTime startDTime, DateTime endDTime);

public delegate void delegateSetActivityInPeriod(DateTime startDTime, DateTime endDTime, List<EventSubtypes> originalSubtypes, List<EventSubtypes> newSuptypes, string eventComment);
