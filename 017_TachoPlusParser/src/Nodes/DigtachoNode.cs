/*
 * Parses an optional leading FahreinheitNode, an optional card, and a second FahreinheitNode only
 * if anything was consumed. It flags an error when nothing was read. Outside debug mode it also
 * flags an error on four or more leftover bytes, unless the first FahreinheitNode is V2_0 or later
 * and has TraceBufferRead set.
 */
using DradeVik.Tplus;
using DradeVik.Tplus.TachographBaseTypes.Enums;

namespace TachoPlus.Parser.Nodes
{
	public class DigtachoNode: BsNode
	{
		protected override bool ValidateDetails()
		{
			Text = "DigiTacho";

			var oldPos = Pos;
            

			var fahrenheitNode = new FahreinheitNode() ;

			AddOptionalChild(fahrenheitNode);

			AddOptionalChild(new CardNode());

			if (Pos > oldPos)
			{
				AddOptionalChild(new FahreinheitNode());
			}

			if (oldPos == Pos)
			{
				ParseError = true;
			}

			if (Pos < Buffer.Length && Pos + 3 < Buffer.Length && !BsNode.Debug)
			{
				if (fahrenheitNode.Gen < DataStructureVersion.V2_0 || !fahrenheitNode.TraceBufferRead)
				{
                    ParseError = true;
				}
			}

			

			return true;
		}
	}
}
