/*
 * Draws printable archive calendars, infringement lists and a to-do table with GDI+, and holds the
 * day-by-day data that the calendars show. A DrawMatrix maps each key to a label and a
 * DayDataCollection of one DayData per day. ArchiveIllustrator reads that data cell by cell,
 * paints each day and records where it drew it so that later clicks can be mapped back to a date
 * and key. Every Draw* list method moves a Rectangle cursor down the page by ref and stops with
 * true when the next item would pass maxY. Because a private counter remembers the next item,
 * calling the method again on the next page resumes the list; false means the list is finished and
 * the counter is back at zero.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;
using TachoPlus.Infringements;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using DradeVik.Commons;
using DradeVik.Resources;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Archive;
using DradeVik.Tplus.Roules;
using DradeVik.Data;
using GaltaFen.DataContract.Calendar;
using Illustrator = TachoPlus.Personal.Illustrator;

namespace DradeVik.Tplus
{
	/// <summary>
	/// Renders pages from DataToDraw and its to-do list; after the parameterless constructor, Init
	/// must be called before any day is drawn, because it sets the cell width.
	/// </summary>
	public class ArchiveIllustrator
	{
		/// <summary>
		/// Full height of one day row, including the line of header text above the cells.
		/// </summary>
		public const int _DRAWHEIGHT = 68;
		private const int _VOFFSET = 3;
		/// <summary>
		/// Colours for the 8-pixel archive status bar at the bottom of a day cell, chosen by
		/// DayData.ArchiveCode.
		/// </summary>
		private System.Drawing.Brush _brshArchiveOk = new SolidBrush(Color.LightSeaGreen);
		private System.Drawing.Brush _brshArchivePartial = new SolidBrush(Color.LightGreen);
		private System.Drawing.Brush _brshArchiveMissing = new SolidBrush(Color.Tomato);

		private System.Drawing.Brush _brshWorkWork      = new SolidBrush(Color.Transparent);
		private System.Drawing.Brush _brshWorkNoWork    = new SolidBrush(Color.Blue);
		private System.Drawing.Brush _brshWorkLeaveSick = new SolidBrush(Color.Yellow);
		private System.Drawing.Brush _brshWorkLeaveAnnual = new SolidBrush(Color.Blue);
		private System.Drawing.Brush _brshWorkLeaveOther = new SolidBrush(Color.Blue);
		private System.Drawing.Brush _brshWorkPublicHoliday = new SolidBrush(Color.FromArgb(235,235,255));
		private System.Drawing.Brush _brshWorkNoDrive = new SolidBrush(Color.GreenYellow);
		private System.Drawing.Brush _brshSaturday      = new SolidBrush(Color.FromArgb(215,215,255));
		private System.Drawing.Brush _brshSunday        = new SolidBrush(Color.FromArgb(255,215,215));
		private System.Drawing.Brush _brshForeGround    = new SolidBrush(Color.Black);
		private System.Drawing.Pen _penForeGround       = new Pen(Color.Black);


		private Rectangle _area;
		/// <summary>
		/// Top offset of the supplement band inside a cell: _DRAWHEIGHT minus the height of an 8.5
		/// pt font minus 26, so with a 14-pixel font it is 68-14-26=28.
		/// </summary>
		private int _WORKHEIGHT;
		/// <summary>
		/// Width of one day cell, sized so that 31 days fit the area; for an area 779 wide it is
		/// (779-4)/31 = 25.
		/// </summary>
		private int _daysWidth;
		private Font _font;
		private Font _fontB;
		/// <summary>
		/// Supplies the short text and the colour for a supplement category and code; it is built
		/// with every illustrator from the configured default connection string and current
		/// language.
		/// </summary>
		private DradeVik.Tplus.Queries.DriverSupplementTyps _supplType = new DradeVik.Tplus.Queries.DriverSupplementTyps(new DradeVik.Tplus.CommonProperties.ConnectionAndLang { ConnectionString = Dradevik.Tplus.CustomConfig.CustomConfig.DefaultDbConnectionString, CurrentLangCode = TextResources.CurrentLangCode });
		/// <summary>
		/// Must be assigned before DrawDay meets a day with TachoDisc or HasDrive set, and must
		/// hold at least five images, because indexes 2 and 4 are read.
		/// </summary>
		public System.Windows.Forms.ImageList _imageList_events;
		public string Title;

		/// <summary>
		/// Source for DrawMonth, DrawYear and SetWorkCode; DrawMonth returns false without drawing
		/// while this is null.
		/// </summary>
		public DradeVik.Tplus.Archive.DrawMatrix DataToDraw;

		/// <summary>
		/// Hit-test record of every drawn cell that had data; width and height give the cell size
		/// that FindPos tests against.
		/// </summary>
		public DayPositionList _dayPos = new DayPositionList();
		/// <summary>
		/// Resume counters: _monthLine is the next key row in DrawMonth and _yearLine is the next
		/// month offset in DrawYear; each is reset to 0 once its loop completes.
		/// </summary>
		public int _monthLine;
		public int _yearLine;

		public ArchiveIllustrator()
		{
			_font = new Font("Arial",11);
			_fontB = new Font("Arial",11, FontStyle.Bold);
		}

		/// <summary>
		/// Sets the same layout values as Init, so a later Init call only needs to repeat them for
		/// a new area.
		/// </summary>
		public ArchiveIllustrator(Rectangle area)
		{
			_area = area;
			_daysWidth = (area.Width-4) / 31;
			_font = new Font("Arial",11);
			_fontB = new Font("Arial",11, FontStyle.Bold);

			_dayPos.width = _daysWidth;
			_dayPos.height = _DRAWHEIGHT - _font.Height;
			_WORKHEIGHT = _DRAWHEIGHT - (new Font(_font.FontFamily,8.5f).Height)-26;

			_dayPos.Clear();
		}

		/// <summary>
		/// Recomputes the layout for a new area and drops all recorded cell positions; it relies on
		/// _font, which both constructors create.
		/// </summary>
		public void Init(Rectangle area)
		{
			_area = area;
			_daysWidth = (area.Width-4) / 31;

			_dayPos.width = _daysWidth;
			_dayPos.height = _DRAWHEIGHT - _font.Height;
			_WORKHEIGHT = _DRAWHEIGHT - (new Font(_font.FontFamily,8.5f).Height)-26;

			_dayPos.Clear();
		}

		/// <summary>
		/// Only the X and Y of spot are used; the cell size comes from _daysWidth and _DRAWHEIGHT.
		/// With null dayData the cell still gets weekend shading, its border and its date label,
		/// but no status, no icons and no hit-test entry.
		/// </summary>
		public void DrawDay(Graphics graph, DateTime day, Rectangle spot, DayData dayData, long key)
		{
			if(day.DayOfWeek == DayOfWeek.Saturday)
				graph.FillRectangle(_brshSaturday,spot.X+2, spot.Y, _daysWidth, _DRAWHEIGHT - _font.Height);
			if(day.DayOfWeek == DayOfWeek.Sunday)
				graph.FillRectangle(_brshSunday,spot.X+2, spot.Y, _daysWidth, _DRAWHEIGHT - _font.Height);

			if(dayData != null)
			{
				if(dayData.ArchiveCode == ArchiveCodes.Archived)
					graph.FillRectangle(_brshArchiveOk,spot.X+2,spot.Y+_DRAWHEIGHT-_font.Height-8,_daysWidth,8);
				else if(dayData.ArchiveCode == ArchiveCodes.Partial)
					graph.FillRectangle(_brshArchivePartial,spot.X+2,spot.Y+_DRAWHEIGHT-_font.Height-8,_daysWidth,8);
				else if(dayData.ArchiveCode == ArchiveCodes.Missing)
					graph.FillRectangle(_brshArchiveMissing,spot.X+2,spot.Y+_DRAWHEIGHT-_font.Height-8,_daysWidth,8);


				if(dayData.SupplementCodes!=null)
				{
					graph.FillRectangle(new SolidBrush(dayData.SupplementColor),spot.X+2,spot.Y+_WORKHEIGHT,_daysWidth,15);
					RectangleF spot1 = new RectangleF(spot.X+3,spot.Y+_WORKHEIGHT,_daysWidth,13);
					graph.DrawString(dayData.SupplementCodes,new Font(_font.Name,8.5f,FontStyle.Bold),_brshForeGround,spot1);
				}

				if(dayData.TachoDisc)
				{
					Rectangle colFlagPos = new Rectangle(spot.X+_daysWidth-11,spot.Y+14,12,12);
					graph.DrawImage(_imageList_events.Images[2],colFlagPos);
				}
				if(dayData.HasDrive)
				{
					Rectangle driveFlagPos = new Rectangle(spot.X+4,spot.Y+14,10,10);
					graph.DrawImage(_imageList_events.Images[4],driveFlagPos);
				}

				// The position stored here is the text origin of the cell, so FindPos matches a
				// point inside the cell's day area.
				DayPosition dayPos = new DayPosition();
				dayPos.date = dayData.DateTime;
				dayPos.key = key;
				dayPos.xPos = spot.X+3;
				dayPos.yPos = spot.Y+1;
				_dayPos.Add(dayPos);

			}


			graph.DrawRectangle(_penForeGround,spot.X+2,spot.Y,_daysWidth,_DRAWHEIGHT - _font.Height);

			Font smallFont = new Font(_font.Name,_font.Size*0.8f);

			// Sample strings used only to measure whether a day label fits the cell width; the
			// longer sample is used when the abbreviated day name has three characters.
			string fmtDay = "Wo00";
			string day0 = String.Format("{0:ddd}",day);
			if(day0.Length > 3) day0 = day0.Substring(0,3);
			if(day0.Length > 2) fmtDay = "mon00";
			day0 = day0 + " " + String.Format("{0:dd}",day);

			// The font shrinks in steps from 0.8 to 0.7 to 0.6 of the base size until the sample
			// fits; if even 0.6 is too wide, the weekday name is dropped and only the day number
			// is drawn at 0.8.
			SizeF fmtDaySize = graph.MeasureString(fmtDay,smallFont);
			if(fmtDaySize.Width > _daysWidth)
				smallFont = new Font(_font.Name,_font.Size*0.7f);

			fmtDaySize = graph.MeasureString(fmtDay,smallFont);
			if(fmtDaySize.Width > _daysWidth)
				smallFont = new Font(_font.Name,_font.Size*0.6f);

			if(graph.MeasureString(fmtDay,smallFont).Width > _daysWidth)
			{
				day0 = day.ToString("dd", TachoPlus.MainApp.DateTimeFormatInfo);
				smallFont = new Font(_font.Name,_font.Size*0.8f);
			}
			graph.DrawString(day0,smallFont,_brshForeGround,spot.X+3,spot.Y+1);
		}

		/// <summary>
		/// With filterKey -1 it draws one labelled row per key, resuming at _monthLine, and returns
		/// true before a row that would pass maxY. With a key it draws only that key's row and
		/// never asks for a new page. Both paths end by moving spot one more row height down.
		/// </summary>
		public bool DrawMonth(Graphics graph, DateTime dateMonth, ref Rectangle spot, long filterKey, int maxY)
		{
			if(DataToDraw == null) return false;

			Font monthFont = new Font(_font.Name,_font.Size*0.8f);
			String additionalHead = "";

			DateTime tmpMonth = new DateTime (dateMonth.Year,dateMonth.Month,1).Date;

			int m = tmpMonth.Month;
			
			int xPos;

			DateTime tm = tmpMonth;
			// The maxY test is made before the label line is drawn, so the label plus the row may
			// reach up to one font height further than _DRAWHEIGHT allows for.
			if(filterKey==-1)
			{
				while(_monthLine<DataToDraw.Keys.Count)
				{
					if(spot.Y + _DRAWHEIGHT > maxY) return true;
					long key = (long) DataToDraw.Keys[_monthLine];
					graph.DrawString(TextResources.GetText(75, additionalHead + "{0}", DataToDraw.GetLabel(key)) , _font, _brshForeGround, 2, spot.Y);
					spot.Y += _font.Height;
					xPos = 2;
					while (tm.Month == m)
					{
						DayData dayData = null;
						// A missing key makes DrawMatrix throw; the empty catch turns that into a
						// cell with no data. A date outside the collection gives null without an
						// exception.
						try
						{
							dayData = DataToDraw[key][tm];
						}
						catch {}

						DrawDay(graph,tm,new Rectangle(xPos,spot.Y,0,0), dayData, key);
						xPos += _daysWidth;
						tm = tm.AddDays(1);
					}

					spot.Y += (_DRAWHEIGHT+3);
					tm = tmpMonth;
					_monthLine++;
				}
			}
			else
			{
				xPos = 2;
				while (tm.Month == m)
				{
					// Not guarded: a filterKey that is not in DataToDraw makes the indexer throw
					// ArgumentOutOfRangeException here.
					DrawDay(graph,tm,new Rectangle(xPos,spot.Y,0,0), DataToDraw[filterKey][tm], filterKey);
					xPos += _daysWidth;
					tm = tm.AddDays(1);
				}
			}
			

			spot.Y += _DRAWHEIGHT;

			_monthLine = 0;
			return false;
		}

		/// <summary>
		/// Goes back month by month from dateYear, offset by _yearLine, so a call for March covers
		/// March, February and so on down to April of the year before. Only when filterKey is not
		/// -1 does it draw a month title and that key's row; with -1 the counter runs to 12 without
		/// drawing.
		/// </summary>
		public bool DrawYear(Graphics graph, DateTime dateYear, ref Rectangle spot, long filterKey, int maxY)
		{
			// Kalender zeichnen
			while(_yearLine < 12)
			{
				if(spot.Y + _DRAWHEIGHT + _font.Height + 2 > maxY) return true;

				DateTime month = dateYear.Date.AddMonths(-_yearLine);

				if(filterKey != -1)
				{
					graph.DrawString(String.Format("{0:MMMM yyyy}",month),_font,_brshForeGround,2,spot.Y);
					spot.Y += _font.Height + 2;
					if(DrawMonth(graph,month,ref spot,filterKey,maxY)) return true;
				}
				_yearLine++;
			}
	
			_yearLine = 0;
			return false;
		}


		/// <summary>
		/// Draws text as a 14 pt bold underlined heading and moves zf down by its height plus 5
		/// pixels.
		/// </summary>
		public void DrawTitle(Graphics graph, ref Rectangle zf, string text)
		{
			Font znameFont = new Font(_font.Name, 14, _font.Style|FontStyle.Bold|FontStyle.Underline);
			graph.DrawString(text, znameFont, System.Drawing.Brushes.Black, zf.Location.X, zf.Location.Y+2);
			zf.Y += (int)znameFont.GetHeight()+5;
		}

		/// <summary>
		/// Draws one line of text at the cursor and moves zf down by one font height plus 3 pixels.
		/// </summary>
		public void DrawField(Graphics graph, ref Rectangle zf, string text)
		{
			graph.DrawString(text, _font, _brshForeGround, zf.Location.X , zf.Location.Y+2);
			zf.Y += (int)_font.GetHeight()+3;
		}

		/// <summary>
		/// Horizontal cursor for table cells: text is laid out in the cell inset by 2 pixels on
		/// each side, and spot.X then moves to the cell's right edge so that the next call fills
		/// the next column.
		/// </summary>
		public void DrawField(Graphics graph, ref RectangleF spot, string text, Font font)
		{
			RectangleF spot1 = new RectangleF(spot.X+2,spot.Y+2,spot.Width-4,spot.Height-4);
			graph.DrawString(text,font,_brshForeGround,spot1);
			spot.X = spot.Right;
		}


		/// <summary>
		/// Resume index into the infringement list, and the tallest row height seen so far, which
		/// is used to test the page limit and to fill row backgrounds.
		/// </summary>
		private int _infringementListItem;
		private int _infringementHeight;

        /// <summary>
        /// Infringements are expected in driver order, because a new heading starts whenever the
        /// key differs from the previous row's key. drvLabel and the shading start fresh on every
        /// call, so the first driver name on a new page is drawn again.
        /// </summary>
        public bool DrawInfringementList(Graphics graph, ref Rectangle zf, int maxY, Illustrator illustrator, List<KeyValuePair<string, Infringement>> infringements, bool newPageEachDriver)
        {
            string drvLabel = "";

            illustrator.SetPos(zf.Y, zf.Width, zf.Height);
            illustrator.SetLeftBorder(zf.X, zf.Width);

            SolidBrush brshGray = new SolidBrush(Color.WhiteSmoke);
            bool fillGray = true;

			while(_infringementListItem < infringements.Count)
            {
                 if(zf.Y + _infringementHeight > maxY) return true;

                 // The background is painted before the row is drawn, so its height is the tallest
                 // earlier row; the current row's height is known only afterwards.
                 if(fillGray)
                    graph.FillRectangle(brshGray, zf.X, zf.Y, zf.Width, _infringementHeight);
                else
                    graph.FillRectangle(new SolidBrush(Color.White), zf.X, zf.Y, zf.Width, _infringementHeight);

                fillGray = !fillGray;

				Infringement inf = infringements[_infringementListItem].Value;
				string infDriverLabel = infringements[_infringementListItem].Key;

                // The driver's name is drawn only on the first row of each driver group.
                if(drvLabel != infDriverLabel)
                {
                    // With newPageEachDriver, a change of driver after the first group on this
                    // page stops the page without advancing the index, so that driver starts the
                    // next page.
                    if(newPageEachDriver && drvLabel != "") return true;
                    drvLabel = infDriverLabel;
                    if(drvLabel.Length > 0)
                    {
                        illustrator.pos.Y += 3;
                        graph.DrawString(drvLabel, _font, Brushes.Black, illustrator.pos.X, illustrator.pos.Y);
                        illustrator.pos.Y += _font.Height;
                    }
                }

				illustrator.InfringementLine(graph,ref zf,inf,null);

                // The row height is measured from how far illustrator.pos.Y moved while the line
                // was drawn, and zf follows it.
                _infringementHeight = Math.Max(illustrator.pos.Y - zf.Y,_infringementHeight);
                zf.Y = illustrator.pos.Y;
    
				_infringementListItem++;
			}

			_infringementListItem = 0;
			return false;
		}


		private TodoList _todoList = new TodoList();
		private int _todoListItem = 0;

		public TodoList TodoListVal
		{
			get { return _todoList; }
		}


		/// <summary>
		/// The two header lines are drawn at the top of every page, including pages that continue
		/// the list. The first column takes the width left after a 20-pixel icon margin and five
		/// 90-pixel columns, so zf.Width 750 gives 280.
		/// </summary>
		public bool DrawTodoList(Graphics graph, ref Rectangle zf, int maxY)
		{
			int nameWidth = 20;
			int colWidth = 90;

			int fzgnameWidth = zf.Width-nameWidth - (colWidth * 5);

			Font neededFont = new Font(_font.Name, 9, _font.Style);

			RectangleF spot = new RectangleF(zf.Location,zf.Size);
			spot.X += nameWidth;
			spot.Height = neededFont.GetHeight() + 5;

			spot.Width = fzgnameWidth;
			DrawField(graph, ref spot, TextResources.GetText(811, "Fahrer /"), neededFont);
			spot.Width = colWidth;
			DrawField(graph, ref spot, TextResources.GetText(812, "Letzte"), neededFont);
			
			spot.Width = colWidth;
			DrawField(graph, ref spot, TextResources.GetText(1442, "Nächste fällig"), neededFont);

			// The gap heading spans two columns so that it sits above the from and to columns of
			// the second header line.
			spot.Width = (float)colWidth*2;
			DrawField(graph, ref spot, TextResources.GetText(1443, "Letzte Archivierungslücke"), neededFont);

			spot.Width = colWidth;
			DrawField(graph, ref spot, TextResources.GetText(812, "Letzte"), neededFont);

			spot.X = zf.X;
			spot.Y += spot.Height;
			spot.X += nameWidth;

			spot.Height = neededFont.GetHeight() + 5;
			spot.Width = fzgnameWidth;
			DrawField(graph, ref spot, TextResources.GetText(526, "Fahrzeug"), neededFont);
			spot.Width = colWidth;
			DrawField(graph, ref spot, TextResources.GetText(815, "Archivierung"), neededFont);
			spot.Width = colWidth;
			DrawField(graph, ref spot, TextResources.GetText(816, "(in Tagen)"), neededFont);
			spot.Width = colWidth;
			DrawField(graph, ref spot, TextResources.GetText(251, "von"), neededFont);
			spot.Width = colWidth;
			DrawField(graph, ref spot, TextResources.GetText(252, "bis"), neededFont);
			spot.Width = colWidth;
			DrawField(graph, ref spot, TextResources.GetText(1444, "Aktivität"), neededFont);

			graph.DrawLine(new Pen(new SolidBrush(Color.Black),1), zf.X, spot.Bottom, zf.Right, spot.Bottom);
				
			spot.X = zf.X;
			spot.Y += spot.Height;

			neededFont = _font;
			spot.Height = neededFont.GetHeight() + 5;
			while(_todoListItem < _todoList.GetInnerList().Count)
			{
				// Returns true before a row that would pass maxY, leaving _todoListItem on that
				// row and zf unchanged, so the caller can start a new page and call again.
				if(spot.Y + spot.Height > maxY) return true;

				TodoInfo info = (TodoInfo)_todoList.GetInnerList()[_todoListItem];
				// info.type indexes TypeImageList, and the icon goes in the 20-pixel margin left
				// of the row.
				graph.DrawImage(_todoList.TypeImageList.Images[info.type],spot.X + 2, spot.Y + 2);
				Color rowColor;

				// Status 1, 2 and 3 get green, yellow and red row tints; any other value leaves
				// the row unfilled.
				switch(info.status)
				{
					case 1:
						rowColor = Color.FromArgb(220,255,220);
						break;
					case 2:
						rowColor = Color.LightYellow;
						break;
					case 3:
						rowColor = Color.FromArgb(255,220,220);
						break;
					default:
						rowColor = Color.Transparent;
						break;
				}

				spot.X += nameWidth;
				graph.FillRectangle(new SolidBrush(rowColor), spot.X , spot.Y, zf.Width-nameWidth, spot.Height);

				graph.DrawLine(new Pen(new SolidBrush(Color.Black),1), zf.X, spot.Y, zf.Right, spot.Y);

				spot.Width = fzgnameWidth;
				DrawField(graph, ref spot, info.label, neededFont);
				spot.Width = colWidth;
				DrawField(graph, ref spot, info.lastcollection, neededFont);
				spot.Width = colWidth;
				DrawField(graph, ref spot, info.elapsesIn, neededFont);
				spot.Width = colWidth;
				DrawField(graph, ref spot, info.lastgapstart, neededFont);
				spot.Width = colWidth;
				DrawField(graph, ref spot, info.lastgapend, neededFont);
				spot.Width = colWidth;
				DrawField(graph, ref spot, info.lastevent, neededFont);

				graph.DrawLine(new Pen(new SolidBrush(Color.Black),1), zf.X, spot.Bottom, zf.Right, spot.Bottom);
				
				spot.X = zf.X;
				spot.Y += spot.Height;

				_todoListItem++;
			}

			zf.Y = System.Convert.ToInt32(spot.Y);
			
			_todoListItem = 0;
			return false;
		}


		/// <summary>
		/// Both calls write the same two fields, so the second call overwrites the first and each
		/// day ends with the absence category's code 0.
		/// </summary>
		public void SetEmptyCode(DateTime from, DateTime to)
		{
			SetWorkCode(from,to,SupplementsCategory.SupplementWork,0);
			SetWorkCode(from,to,SupplementsCategory.SupplementAbcence,0);
		}

		/// <summary>
		/// The range includes both ends and skips Saturdays and Sundays, unless from equals to,
		/// which forces a single weekend day; Friday to Monday sets only Friday and Monday. Every
		/// date set must exist in each key's collection, because the looked-up DayData is used
		/// without a null check.
		/// </summary>
		public void SetWorkCode(DateTime from, DateTime to, SupplementsCategory cat, int code)
		{
			for(DateTime dat = from; dat <= to; dat = dat.AddDays(1))
			{
				if(from == to || (dat.DayOfWeek != DayOfWeek.Saturday && dat.DayOfWeek != DayOfWeek.Sunday))
				{
					foreach(long key in DataToDraw.Keys)
					{
						DayData dayData = DataToDraw[key][dat];
						dayData.SupplementCodes  = _supplType.GetShort(cat,code);
						dayData.SupplementColor = _supplType.GetColor(cat,code);
						// DayData is a class, so this writes back the same object that was just
						// changed.
						DataToDraw[key][dat] =dayData;
					}

				}
			}
		}

		

		/// <summary>
		/// One to-do row: the strings are drawn as given, status picks the row tint, type picks the
		/// icon and sortval sets the default order.
		/// </summary>
		public class TodoInfo
		{
			public int status;
			public string lastcollection;
			public string lastevent;
			public int type;
			public string label;
			public string elapsesIn;
			public string lastgapstart;
			public string lastgapend;
			public int sortval;

			public class TodoInfoElapseComparer : IComparer
			{
				public int Compare(object x, object y)
				{
					//throw an exception if the objects are not of the supported type
					if(x.GetType() != typeof(TodoInfo) ||
						y.GetType() != typeof(TodoInfo) )
					{
						throw new ArgumentException();
					}

					TodoInfo tix = (TodoInfo)x;
					TodoInfo tiy = (TodoInfo)y;
					return tix.sortval.CompareTo(tiy.sortval);
				}
			}
		}

		/// <summary>
		/// List behind DrawTodoList; GetInnerList returns the live ArrayList that the drawing loop
		/// indexes, so changing it between paged calls shifts the resume index.
		/// </summary>
		public class TodoList : System.Collections.CollectionBase
		{
			public System.Windows.Forms.ImageList TypeImageList;

			public TodoList()
			{
			}

			public void Sort()
			{
				InnerList.Sort(new TodoInfo.TodoInfoElapseComparer());
			}

			public void Sort(IComparer comparer)
			{
				InnerList.Sort( comparer);
			}

			public void Add(TodoInfo info)
			{
				InnerList.Add(info);
			}

			public ArrayList GetInnerList()
			{
				return InnerList;
			}

		}

		/// <summary>
		/// One drawn day cell; CompareTo orders by date only, which DayPositionList.Sort uses.
		/// </summary>
		public class DayPosition : IComparable
		{
			public DateTime date;
			public long key;
			public int xPos;
			public int yPos;

			public int CompareTo(object obj)
			{
				return date.CompareTo(((DayPosition)obj).date);
			}
		}

		public class DayPositionList : System.Collections.CollectionBase
		{
			public int width;
			public int height;

			public void Sort()
			{
				InnerList.Sort();
			}

			public void Add(DayPosition result)
			{
				InnerList.Add(result);
			}

			/// <summary>
			/// Returns the first recorded cell whose text origin lies strictly inside the cell size
			/// to the lower right of the point; points on the edges match none.
			/// </summary>
			public DayPosition FindPos(int x, int y)
			{
				foreach (DayPosition day in InnerList)
				{
					if(x > day.xPos && x <  day.xPos+width && y > day.yPos && y < day.yPos+height) return day;
				}

				return null;
			}

			/// <summary>
			/// Needs an exact DateTime match, including the time of day, and returns the first cell
			/// recorded for that date.
			/// </summary>
			public DayPosition FindDate(DateTime dat)
			{
				foreach (DayPosition day in InnerList)
				{
					if(day.date == dat) return day;
				}

				return null;
			}
		}

		
	}
}

namespace DradeVik.Tplus.Archive
{
	/// <summary>
	/// Keyed table of per-day data with a label per key; Keys keeps insertion order and is the live
	/// list, so drawing order follows the order of Add calls.
	/// </summary>
	public class DrawMatrix
	{
	
		private Hashtable _data = new Hashtable();
		private Hashtable _labels = new Hashtable();
		private ArrayList _keylist = new ArrayList();


		/// <summary>
		/// Adding a key again replaces its data and label but appends it to Keys a second time, so
		/// its row is drawn twice.
		/// </summary>
		public void Add(DayDataCollection data, long key, string label)
		{
			_data[key] = data;
			_labels[key] = label;
			_keylist.Add(key);
		}

		public DayDataCollection this[long key]
		{
			get
			{
				if(_data.ContainsKey(key)) return (DayDataCollection)_data[key];
				throw new ArgumentOutOfRangeException("key");
			}
		}

		public string GetLabel(long key)
		{
			if(_labels.ContainsKey(key)) return (string)_labels[key];
			throw new ArgumentOutOfRangeException("key");
		}

		public ArrayList Keys
		{
			get {return _keylist;}
		}


	}

	/// <summary>
	/// One DayData for each calendar day, keyed by midnight DateTime values; lookups for other
	/// times of day return null.
	/// </summary>
	public class DayDataCollection : System.Collections.DictionaryBase
	{
		/// <summary>
		/// Days run from dtimeFrom's date up to dtimeTo, time included, so a dtimeTo of 15:00 still
		/// gets its own day; a dtimeTo before dtimeFrom gives an empty collection.
		/// </summary>
		public DayDataCollection(DateTime dtimeFrom, DateTime dtimeTo)
		{
			for(DateTime dtime = dtimeFrom.Date; dtime.CompareTo(dtimeTo)<= 0 ; dtime = dtime.AddDays(1))
			{
				DayData dataitem = new DayData();
				dataitem.DateTime = dtime;
				InnerHashtable[dataitem.DateTime] = dataitem;
			}
		}

		public DayData this[DateTime dtime]
		{
			get
			{
				return (DayData)InnerHashtable[dtime];
			}
			// Setting a date that is not yet present adds it.
			set
			{
				InnerHashtable[dtime]=value;
			}
		}

		/// <summary>
		/// Walks the hashtable enumerator idx+1 steps, so the order is hashtable order, not date
		/// order, and each lookup costs O(idx). idx must not be negative; idx at or past Count
		/// returns null.
		/// </summary>
		public DayData this[int idx]
		{
			get
			{
				if(idx >= this.Count ) return null;
				System.Collections.IDictionaryEnumerator enu = InnerHashtable.GetEnumerator();
				for(int i = 0 ; i <= idx && enu.MoveNext() ; i++);
				return (DayData)enu.Value;
			}
		}

	}


	/// <summary>
	/// Day state read by DrawDay: archive status, supplement text and colour, and the two icon
	/// flags.
	/// </summary>
	public class DayData
	{
		public DateTime DateTime;
		public string SupplementCodes;
		public Color SupplementColor;
		public ArchiveCodes ArchiveCode;
		public bool HasDrive;
		public bool TachoDisc;
	}
}
