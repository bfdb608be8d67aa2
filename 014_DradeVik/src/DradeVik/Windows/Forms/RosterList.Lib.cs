/*
 * Builds a printable table of drivers from a filter array and draws it across printed pages. The
 * constructor defines ten columns and calls ReloadList, which loads each selected driver and its
 * group path and reports progress to the printer dialog. DrawList then renders rows, keeping its
 * place in _dsIdx so callers repeat it until it returns false.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;

using DradeVik.Resources;
using DradeVik.Tplus;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Archive;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.Queries;
using Dradevik.Tplus.CustomConfig;
using EntityFilter = GaltaFen.DataContract.EntityFilter;

namespace DradeVik.Windows.Forms
{
	internal class DriversList:ScaledList
	{
		DriversListItem[]	_dsList;
		/// <summary>
		/// Next row to draw; -1 means no list is loaded, and DrawList then draws nothing.
		/// </summary>
		int					_dsIdx=-1;
		
		internal DriversList(DateTime from,DateTime to,EntityFilter[] driversFilter,PrinterStatusDialog2 p)
		{		
			// Column order must match the DrawCol order in DrawList, since both use the same
			// zero-based index.
			InitCol(true,TextResources.GetText(367,"Nachname"),			ScaledList.Align.leftAlignClipCenter,100);
			InitCol(true,TextResources.GetText(369,"Vorname"),				ScaledList.Align.leftAlignClipCenter,100);
			InitCol(true,TextResources.GetText(2295,"Geb.datum"),			ScaledList.Align.rightAlign);
			InitCol(true,TextResources.GetText(2257,"Pers.Nr."),			ScaledList.Align.rightAlign);
			InitCol(true,TextResources.GetText(1263,"Adresse"),			ScaledList.Align.leftAlignClipCenter,150);
			InitCol(true,TextResources.GetText(2061,"PLZ"),				ScaledList.Align.rightAlign);
			InitCol(true,TextResources.GetText(467,"Ort"),					ScaledList.Align.leftAlignClipCenter,150);
			InitCol(true,TextResources.GetText(1265,"Eintritt"),			ScaledList.Align.restrictedTime);
			InitCol(true,TextResources.GetText(1264,"Austritt"),			ScaledList.Align.restrictedTime);
			InitCol(true,TextResources.GetText(361,"Gruppe"),				ScaledList.Align.leftAlignClipCenter,180);

			ReloadList(from, to,driversFilter,p);
		}

		internal void ReloadList(DateTime from,DateTime to,EntityFilter[] driversFilter,PrinterStatusDialog2 p)
		{
			_dsIdx = -1;

			DataStoreService dss = new DataStoreService(CustomConfig.DefaultDbConnectionString);

			// With more than one filter the first entry is skipped: four filters give three items
			// from indices 1 to 3, while a single filter is used as is.
			int i=driversFilter.Length>1?1:0;
			_dsList = new DriversListItem[driversFilter.Length-i];
			for(int j=0;j<_dsList.Length;j++,i++){
				EntityFilter f=driversFilter[i];
				Driver d=dss.RetrieveDriverByPKSync(f.Key);
				string path;
				using (var conn = dss.GetSqlConnection())
					path=GroupItemSet.GetUnrestrictedFullPath(d.Groupid, conn);
                _dsList[j] =new DriversListItem(f.Value,path,d);

				// Integer percentage after each driver: three drivers report 33, 66 and 100.
				p.updatePrinterSiteStatus((j+1)*100/_dsList.Length,-1);
			}

			_dsIdx = 0;
		}

		internal bool DrawList(Graphics graph,ref Rectangle zf,int maxY)
		{
			if(_dsIdx<0){
				return false;
			}

			InitPage(graph,zf.X,zf.Y,zf.Width-zf.X);
			while(_dsIdx<_dsList.Length){
				// Page full: return true with _dsIdx still on the undrawn row, so the next call
				// resumes there.
				if(!NextLine(maxY)){
					zf.Y = _posY;
					return true;
				}
				DriversListItem dli = _dsList[_dsIdx];
				int j=0;
				DrawCol(j++,dli.Driver.SurName);
				DrawCol(j++,dli.Driver.FirstName);
				DrawCol(j++, dli.Driver.DateBirth);
				DrawCol(j++,dli.Driver.PersonalID);
				DrawCol(j++,dli.Driver.Address1);
				DrawCol(j++,dli.Driver.PostalCode);
				DrawCol(j++,dli.Driver.Locality);
				DrawCol(j++,(DateTime?)dli.Driver.StartDate);
				DrawCol(j++,(DateTime?)dli.Driver.EndDate);
				DrawCol(j++,dli.Fullpath);

				_dsIdx++;
			}
			// Reset so a later call draws the whole list again.
			_dsIdx = 0;
			zf.Y = _posY;
			return false;
		}
	}

    internal class DriversListItem
    {
        public string Fullname;
        public string Fullpath;
        public Driver Driver;

        public DriversListItem(string fullname, string fullpath, Driver driver)
        {
            Fullname = fullname;
            Fullpath = fullpath;
            Driver = driver;
        }
    }
}
