/*
 * Exposes law data to callers. GetLaws turns each member of the Laws enum into a Law, with the
 * member's name as Text and its integer as Value, in the order Enum.GetValues returns them.
 * GetLawTexts passes its flags and settings straight through to
 * LawSelection.GetLawSelectionsForWeb.
 */
using System;
using System.Collections.Generic;
using DradeVik.Tplus.CommonProperties;
using DradeVik.Tplus.Entities;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using DradeVik.Tplus.Dss;
using GaltaFen.DataContract.Infringements;
using DradeVik.Tplus;
using TachoPlus.Infringements;
using GaltaFen.DataContract;

namespace DradeVik.TPlus.Wrapper.Infringements
{
    public class InfringementWrapper
    {

        public List<Law> GetLaws()
        {
            var laws = new List<Law>();
            foreach (var l in Enum.GetValues(typeof(Laws)))
            {
                laws.Add(new Law {
                    Text = Enum.GetName(typeof(Laws), l),
                    Value = (int)l
                }); 
            }
            return laws;
        }

        public List<LawSelection> GetLawTexts(bool includeSwitzerland, bool includeBusModule, Tplus.CommonProperties.CommonSettings gSettings)
        {
            var laws = LawSelection.GetLawSelectionsForWeb(includeSwitzerland, includeBusModule, gSettings);
            return laws;
        }
    }
}
