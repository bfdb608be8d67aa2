/*
 * Wraps a traffic activity as a pause that carries a pause type, an assigned week index and a
 * chronological week index. Each constructor builds a new Paus activity from only the start and
 * end of the given activity, so the given activity's own kind is not kept.
 */
using DradeVik.Melrilin.Wrc.Countries;
using DradeVik.Melrilin.Roules;

namespace DradeVik.Melrilin.Wrc.Core
{
    public class WrmTrafficActivity
    {
        public TraficActivity trafficActivity;
        public string s_descripcion;
        public bool _usedForL;  //used for check atipicidad in L period
        private WrmTrafficActivity.PauseType _pType;
        private int _assignedWeekIx;
        private int _chronologicWeekIndex;


        public enum PauseType
        {
            inicialP = 0,
            inicialT = 1,
            total = 2,
            parcial = 3,
            final = 4,
            ASIGNAR = 5,
            ele = 6,
            de = 7
        }



        public WrmTrafficActivity.PauseType ptype
        {
            get
            {
                return this._pType;
            }
            set
            {
                this._pType = value;
            }
        }

        public int assignedWeekIx
        {
            get
            {
                return this._assignedWeekIx;
            }
            set
            {
                this._assignedWeekIx = value;
            }
        }

        public int chronologicWeekIndex
        {
            get
            {
                return this._chronologicWeekIndex;
            }
            set
            {
                this._chronologicWeekIndex = value;
            }
        }

        public WrmTrafficActivity(TraficActivity tac, WrmTrafficActivity.PauseType type)
        {
            this.trafficActivity = new TraficActivity(TraficActivity.enumActivity.Paus, tac.Start, tac.End);
            this._pType = type;
            // Without an assigned week index, 999 is stored. Neither constructor sets
            // chronologicWeekIndex, so it stays 0 until it is assigned.
            this._assignedWeekIx = 999;
            this._usedForL = false;
        }

        public WrmTrafficActivity(TraficActivity tac, WrmTrafficActivity.PauseType type, int assignedWeekIndex)
        {
            this.trafficActivity = new TraficActivity(TraficActivity.enumActivity.Paus, tac.Start, tac.End);
            this._pType = type;
            this._assignedWeekIx = assignedWeekIndex;
            this._usedForL = false;
        }
    }
}
