/*
 * The cells every infringement row shares: the mark and key at the row's start (the marker icon,
 * which is also the row's click spot for marking, and the catalogue key TBNumber), the fine in
 * the amount column with its header, and the wrapping of a title to a column width.
 */
using System;
using System.Drawing;
using System.Text;
using DradeVik.Resources;
using TachoPlus.Infringements;

namespace TachoPlus.Personal;

public partial class Illu_Infractions
{
    /// <summary>
    /// The amount column's header, in the small font on the second header line at column tab.
    /// </summary>
    private void paint_Amount_Header(int tab)
    {
        _graph.DrawString(TextResources.GetText("Illu_Infractions.Amount", "Bußgeld"), _sFont, Brushes.Black, _zf.X + tab, _zf.Y + _sFont.Height);
    }

    /// <summary>
    /// The row's fine at column tab: one amount, or "min - max" when the catalogue gives a range.
    /// Nothing is drawn when the infringement carries no fine.
    /// </summary>
    private void paint_Amount(Infringement infri, int tab)
    {
        if (infri.Amount == null || (infri.Amount.Min <= 0 && infri.Amount.Max <= 0))
            return;
        string text = infri.Amount.Max > infri.Amount.Min
            ? FormatAmount(infri.Amount.Min) + " - " + FormatAmount(infri.Amount.Max)
            : FormatAmount(infri.Amount.Min);
        _graph.DrawString(text, _nFont, Brushes.Black, _zf.X + tab, _zf.Y);
    }

    /// <summary>
    /// Left of column tab1: on screen the marker icon (Exclude for a row left out of the totals,
    /// Marked otherwise), whose area is registered in _mspots with the infringement as its value,
    /// then the catalogue key TBNumber in the small font.
    /// </summary>
    private void paint_MarkAndKey(Infringement infri)
    {
        float iconSize = 16f * _scaleFactor;
        if (!_printing)
        {
            _graph.DrawImage(infri.BlindOut ? Resources.ImageLists.Exclude : Resources.ImageLists.Marked, _zf.X, (int)(_zf.Y + 1f * _scaleFactor), iconSize, iconSize);
            _mspots.Add(new PanelSpot((int)_zf.X, (int)(_zf.Y + 1f * _scaleFactor), infri, infri.Start, (int)iconSize));
        }
        if (!string.IsNullOrEmpty(infri.TBNumber))
            graph_DrawStringL(tab1, infri.TBNumber, _sFont, Brushes.Black, _zf.X + iconSize + 2f * _scaleFactor, _zf.Y);
    }

    /// <summary>
    /// Breaks text into lines (joined with '\n') that each fit width in the normal font, at spaces
    /// where it can and inside a word only when the word alone is too wide. Existing line breaks
    /// are kept.
    /// </summary>
    private string ConvertToRightWidth(string text, int width)
    {
        if (string.IsNullOrEmpty(text))
            return string.Empty;
        StringBuilder result = new StringBuilder();
        foreach (string paragraph in text.Replace("\r", "").Split('\n'))
        {
            if (result.Length > 0)
                result.Append('\n');
            string line = string.Empty;
            foreach (string word in paragraph.Split(' '))
            {
                string candidate = line.Length == 0 ? word : line + " " + word;
                if (_graph.MeasureString(candidate, _nFont).Width <= width)
                {
                    line = candidate;
                    continue;
                }
                if (line.Length > 0)
                {
                    result.Append(line).Append('\n');
                    line = string.Empty;
                }
                // A word wider than the column is cut where it no longer fits.
                string rest = word;
                while (rest.Length > 1 && _graph.MeasureString(rest, _nFont).Width > width)
                {
                    int cut = rest.Length - 1;
                    while (cut > 1 && _graph.MeasureString(rest.Substring(0, cut), _nFont).Width > width)
                        cut--;
                    result.Append(rest.Substring(0, cut)).Append('\n');
                    rest = rest.Substring(cut);
                }
                line = rest;
            }
            result.Append(line);
        }
        return result.ToString();
    }
}
