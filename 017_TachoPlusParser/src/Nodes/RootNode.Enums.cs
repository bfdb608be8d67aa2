/*
 * Declares a selector for the data branch and a flags state. The state gives card Gen1, card Gen2
 * and tachograph data three validity levels each, every level in its own bit.
 */
using DradeVik.Tplus;
using System;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using TachoPlus.Parser.Nodes;
using TachoPlus.Parser.Nodes.EF;
using GaltaFen.DataContract;

namespace TachoPlus.Parser.Nodes
{
    public enum DataBranch
    {
        All,
        Gen1,
        Gen2,
    }

    [Flags]
    public enum RootNodeState
    {
        /// <summary>
        /// Zero sets no bits. Each of the three groups uses the next three bits, 0x01 to 0x100.
        /// </summary>
        Unknown = 0,

        CardGen1NoNodesValid = 0x01,
        CardGen1PartialValid = 0x02,
        CardGen1Valid = 0x04,

        CardGen2NoNodesValid = 0x08,
        CardGen2PartialValid = 0x10,
        CardGen2Valid = 0x20,

        TachographNoNodesValid = 0x40,
        TachographNodePartialValid = 0x80,
        TachographNodeValid = 0x100,
    }
}
