/*
 * Maps supplement colour ids to a fixed table of System.Drawing colours, or to their ARGB integer
 * form. Every entry point ends in GetSupplementColor, so its bounds rules apply to all of them.
 */
using System.Drawing;
using DradeVik.Resources;

namespace DradeVik.Tplus.Utils
{
    public static class SupplementTypeUtils
    {
        public static Color GetStpColor(int stpColor)
        {
            return GetSupplementColor(stpColor);
        }

        public static int GetSupplementArgbColor(int supplementColorMapId)
        {
            // ToArgb packs alpha, red, green and blue into one int; opaque Red becomes 0xFFFF0000.
            return GetSupplementColor(supplementColorMapId).ToArgb();
        }

        //Liste von System-Farben welche wir fuer die StpOutputters verwenden um ueberlagende Zeiten zu unterscheiden
        public static readonly Color[] SupplementColorMap = new Color[]
                {
                    Color.LightGray,     /* 0*/
                    Color.Red,       /* 1*/
                    Color.Green,     /* 2*/
                    Color.Blue,      /* 3*/
                    Color.Yellow,    /* 4*/
                    Color.Brown,     /* 5*/
                    Color.Pink,      /* 6*/
                    Color.Violet,    /* 7*/
                    Color.Gray,      /* 8*/
                    Color.Orange,    /* 9*/
                    Color.Olive,     /*10*/
                    Color.LightGreen,    /*11*/
                    Color.LightSeaGreen, /*12*/
                    Color.Salmon,        /*13*/
                    Color.SandyBrown,    /*14*/
                    Color.Silver,        /*15*/
                    Color.LightYellow,   /*16*/
                    Color.Lime,          /*17*/
                    Color.Beige,         /*18*/
                    Color.Cyan,          /*19*/
                    Color.Tan,           /*20*/
                };

        public static Color GetSupplementColor(int supplementColorMapId)
        {
            // Negative ids give White, and ids past the end of the table fall back to entry 0: id
            // −1 gives White, id 3 gives Blue and id 25 gives LightGray.
            if (supplementColorMapId < 0) return Color.White;
            if (supplementColorMapId >= SupplementColorMap.Length) supplementColorMapId = 0;
            return SupplementColorMap[supplementColorMapId];
        }
    }
}
