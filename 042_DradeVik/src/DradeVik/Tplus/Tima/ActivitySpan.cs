 /*
  * Models a window over a list of activities with integer times, to measure and adjust the work
  * and pause inside it. An ActivitySpan starts empty at the first activity's start. ExtendWork and
  * AppendCorrectionPause push To forward through activities ending after To, ShrinkPause pushes
  * From forward, and Work and Pause track the time counted, so any other time shows up as
  * ShortPause. Activity is one interval flagged as work, pause or neither, and sorts by start
  * time.
  */
 using System;
 using System.Collections.Generic;
 using DradeVik.Tplus.Roules;
 using DradeVik.Tplus.Data;
 
 namespace DradeVik.Tplus.Tima {
 	class ActivitySpan {  // a ActivitySpan is a time region, contains work and pause
 		List<Activity> _source;
 
 		internal int From {get; set;}
 		internal int To {get; set;}
 		internal int Work {get; set;}
 		internal int Pause {get; set;}
 		
 		internal bool HasWork { get { return Work > 0; } }
 		internal bool HasPause { get { return Pause > 0; } }
 		internal bool HasShortPause { get { return ShortPause > 0;} } // contain time neither work nor pause, fall into short pause category
 		internal int Duration { get { return To - From;} }
 		/// <summary>
 		/// Time in the span that is neither work nor pause. Example: From 0, To 45, Work 30 and
 		/// Pause 10 give 5.
 		/// </summary>
 		internal int ShortPause { get { return Duration - Work - Pause;} }
 
 		/// <summary>
 		/// On an empty list From/To stay 0, so the Extend and Shrink methods find nothing to add.
 		/// </summary>
 		internal ActivitySpan(List<Activity> source ) {
 			_source = source;
 			if(source.Count > 0) {
 				Activity a = source[0];
 				From = a.From;
 				To = From;
 			}         
 		}
 
 		/// <summary>
 		/// Moves To forward until Work reaches workSpan, returning false when the list runs out
 		/// first. Time from To to each later activity's end is counted under that activity's kind,
 		/// with work capped at what is still needed; other time only moves To. Example: Work 0,
 		/// target 30, and activities work 0-20, pause 20-35, work 35-80 give Work 30, Pause 15, To
 		/// 45 and true.
 		/// </summary>
 		internal bool ExtendWork(int workSpan) {
 			workSpan -= Work;
 			if(workSpan <= 0) return true;
             
 			foreach(Activity a in _source) {
 				if(workSpan <= 0) break;
 				if(a.To <= To) continue;
 				int dur = a.To - To;
 				if(a.IsPause) {
 					Pause += dur;
 				} else if (a.IsWork) {
 					if(dur > workSpan) dur = workSpan;
 					Work += dur;
 					workSpan -= dur;
 				}
 				To += dur;    
 			}
 
 			return (workSpan <= 0);
 		}
 
         /// <summary>
         /// extend pause, if can not achieve, return diference
         /// </summary>
         internal int AppendCorrectionPause(int minPause)
         {
             // Extends To until Pause reaches minPause. Pauses count whole, while time still
             // needed is taken from the following work, counted as pause and returned. Short-pause
             // activities do not move To, so their time is counted with the next activity. The
             // result adds any pause still missing when the list ends. Example: Pause 10 and
             // minPause 45, followed by pause 15 and work 60, end with Pause 45 and return 20.
             int delta = 0;
             minPause -= Pause;
           
             if (minPause <= 0)
                  return 0;
             foreach (Activity a in _source) {
                  if (minPause <= 0)
                      return delta;
                  if (a.To <= To) continue;
                  int diff = a.To - To;
                  if (a.IsPause)
                  {
                      Pause += diff;
                      To += diff;
                      minPause -= diff;
                  }
                  else if (a.IsWork) {
                      if (diff > minPause)
                          diff = minPause;
                      delta += diff;
                      Pause += diff;
                      To += diff;
                      minPause -= diff;
                  }
             }
             return minPause > 0 ? delta + minPause : delta;
           
 
         }
 
 		/// shrink pause from the start of the span, towards the minimum specified as parameter
 		internal void ShrinkPause(int minPause){
 			// Moves From forward through the leading activities, removing their work and pause,
 			// for as long as the pause removed so far does not exceed Pause minus minPause; a step
 			// that reaches To empties the span. Example: Pause 30, minPause 20 and a leading pause
 			// of 15 remove that pause whole, leaving Pause 15.
 			int pauseShrinkToMin = Pause - minPause;
 
 			if(pauseShrinkToMin < 0) return;
 
 			foreach(Activity a in _source) {
 				if(pauseShrinkToMin < 0) return;
 				if(a.From >= To) return;
 				if(a.To <= From) continue;
 
 				int end = a.To;
 				if(end > To) end = To;
 				int dur = end - From;
 
 				if(dur >= this.Duration) {
 					this.Work = 0;
 					this.Pause = 0;
 					this.From = this.To;
 					return;
 				}
 
 				if(a.IsPause) {
 					Pause -= dur;
 					pauseShrinkToMin -= dur;
 				} else if (a.IsWork) {
 					Work -= dur;
 				}
 
 				From = end;
 			}            
 		}
 
 		
 	}
 
 	/// <summary>
 	/// class to hold period of an activity
 	/// </summary>
 	class Activity : IComparable<Activity> {
 
         internal int From { get; set; }
 		internal int To { get; set; }
 		internal bool IsWork { get;  set; }
 		internal bool IsPause { get;  set; }
 		/// <summary>
 		/// Neither flag set means short pause; with both flags set, the time would count in both
 		/// Work and Pause.
 		/// </summary>
 		internal bool IsShortPause { get { return !IsWork && !IsPause; } }
 
 		internal int Duration { get { return To - From;} }
 		internal int Work {  get { return IsWork ? Duration : 0;} }
 		internal int Pause { get { return IsPause ? Duration : 0;} }
 
 		internal Activity(int from, int to, bool isWork, bool isPause) {
 			From = from;
 			To = to;
 			IsWork = isWork;
 			IsPause = isPause;
 		}
 
 		/// <summary>
 		/// Orders by From only, so sorting puts activities in start order, the order the
 		/// ActivitySpan loops walk in.
 		/// </summary>
 		public int CompareTo(Activity other) {
 			return this.From.CompareTo(other.From);
 		}
 
 		public override string ToString() {
 			return string.Format("{0}({1})-{2}({3}), {4}({5}) {6} {7} {8}", EntityRow.ToHHMM(From), From, EntityRow.ToHHMM(To), To,
 				EntityRow.ToHHMM(Duration), Duration, IsWork ? "Work":"", IsPause ? "Pause":"",IsShortPause ? "Short":"");
 		}
 	}
 
 }
