/*
 * Draws three printable report sections onto a PGraphics surface and shares one cursor, the
 * Rectangle field pos, whose Y each drawing method advances by one font height per row. The
 * calibration section prints a column of labels and then one value column for each of the three
 * most recent periodic calibrations and the latest installation. The reference list filters the
 * rule engine's RefInfos to the report period and prints one line per card or vehicle-unit source.
 * Under each line it can add notes on ignored data and optional card technical details, and the
 * list can be collapsed on screen with a ToggleSpot. DrawTopLogos places a partner logo on the
 * left and the product logo on the right, then moves pos.Y below the taller of the two.
 */
using DradeVik.Resources;
using DradeVik.Tplus;
using DradeVik.Tplus.controls;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using DradeVik.Tplus.Utils;
using Dradevik.Tplus.Printing;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using TachoPlus.Infringements.DriverRules;
using TachoPlus.Parser.Nodes.TREP;
using TachoPlus.Properties;
using GaltaFen.DataContract;

namespace TachoPlus.Personal;

public partial class Illustrator : IDisposable
{
    /// <summary>
    /// Draws a label column at posX and then value columns to its right, each starting again at
    /// posTop. posLast receives the bottom of the label column. When techData is null or holds no
    /// calibration records, nothing is drawn and posLast is left unchanged.
    /// </summary>
    private void DrawPeriodicCalibrations(PGraphics graph, ITrepX5 techData, int posTop, int posX, ref int posLast)
    {
        if (techData != null && techData.VuCalibrationRecordList.Count > 0)
        {
            // The order of the list decides the labels: the last periodic record is shown as the
            // latest, the one before it as second-to-last, and so on.
            var kalPeriodik = techData.VuCalibrationRecordList.Where(x => x.CalibrationPurpose == CalibrationPurpose.PeriodicCalibration).ToList();
            if (kalPeriodik.Count == 0)
            {
                // When there is no periodic calibration, only this one bold line is drawn and no
                // columns follow, even when an installation record exists.
                pos.Y += nFont.Height;
                graph.DrawString(TextResources.GetText(9209, "Keine periodische Kalibrierung vorhanden"), bFont, Brushes.Black, posX, pos.Y);
                pos.Y += nFont.Height;
                posLast = pos.Y;
                return;
            }
            VuCalibrationRecord vuCalRecordLast = null;
            if (kalPeriodik.Count - 1 >= 0)
            {
                vuCalRecordLast = kalPeriodik[kalPeriodik.Count - 1];
            }
            VuCalibrationRecord vuCalRecordBeforeLast = null;
            // With two periodic records, for example, Last is index 1, BeforeLast is index 0, and
            // the third slot stays null, so its column is skipped below.
            if (kalPeriodik.Count - 2 >= 0)
            {
                vuCalRecordBeforeLast = kalPeriodik[kalPeriodik.Count - 2];
            }
            VuCalibrationRecord vuCalRecordBeforeBeforeLast = null;
            if (kalPeriodik.Count - 3 >= 0)
            {
                vuCalRecordBeforeBeforeLast = kalPeriodik[kalPeriodik.Count - 3];
            }

            // Falls back to the latest FirstInstallation record only when no Installation record
            // exists.
            var vuCalRecordInstall = techData.VuCalibrationRecordList.LastOrDefault(x => x.CalibrationPurpose == CalibrationPurpose.Installation);
            if (vuCalRecordInstall == null)
                vuCalRecordInstall = techData.VuCalibrationRecordList.LastOrDefault(x => x.CalibrationPurpose == CalibrationPurpose.FirstInstallation);

            pos.Y += nFont.Height;
            graph.DrawString(TextResources.GetText(6838, "Kalibrierungen") + ":", bFont, Brushes.Black, posX, pos.Y);
            pos.Y += nFont.Height;

            // These ten label rows must stay in the same order as the ten rows drawn by
            // drawDetailCalibration, because both are placed one font height apart from the same
            // top.
            graph.DrawString(TextResources.GetText(6839, "Datum Uhrzeit") + ":", nFont, Brushes.Black, posX, pos.Y);
            pos.Y += nFont.Height;

            graph.DrawString(TextResources.GetText(6840, "Datum Uhrzeit vorher") + ":", nFont, Brushes.Black, posX, pos.Y);
            pos.Y += nFont.Height;

            graph.DrawString(TextResources.GetText(6841, "Fahrzeug-ID") + ":", nFont, Brushes.Black, posX, pos.Y);
            pos.Y += nFont.Height;

            graph.DrawString(TextResources.GetText(381, "Kennzeichen") + ":", nFont, Brushes.Black, posX, pos.Y);
            pos.Y += nFont.Height;

            graph.DrawString(TextResources.GetText(6842, "Kilometerstand (alt)") + ":", nFont, Brushes.Black, posX, pos.Y);
            pos.Y += nFont.Height;

            graph.DrawString(TextResources.GetText(6843, "Max. Geschwindigkeit") + ":", nFont, Brushes.Black, posX, pos.Y);
            pos.Y += nFont.Height;

            graph.DrawString(TextResources.GetText(6844, "K-Konstante") + ":", nFont, Brushes.Black, posX, pos.Y);
            pos.Y += nFont.Height;

            graph.DrawString(TextResources.GetText(6845, "Radumfang") + ":", nFont, Brushes.Black, posX, pos.Y);
            pos.Y += nFont.Height;

            graph.DrawString(TextResources.GetText(6846, "Reifengrösse") + ":", nFont, Brushes.Black, posX, pos.Y);
            pos.Y += nFont.Height;

            graph.DrawString(TextResources.GetText(2327, "Nächste Kalibrierung") + ":", nFont, Brushes.Black, posX, pos.Y);
            pos.Y += nFont.Height;
            // The value columns have the same number of rows as the labels, so the bottom of the
            // label column is also the bottom of the whole section.
            posLast = pos.Y;

            // Resetting Y makes every column start at the same top. Each column is 160 scaled
            // units wide; for example, a _scaleFactor of 1.25 gives 200 pixels.
            pos.Y = posTop;
            posX += (int)(160f * _scaleFactor);
            if (vuCalRecordLast != null)
            {
                pos.Y += nFont.Height;
                graph.DrawString(TextResources.GetText(812, "Letzte") + ":", bFont, Brushes.Black, posX, pos.Y);
                pos.Y += nFont.Height;

                drawDetailCalibration(graph, vuCalRecordLast, pos, posX, nFont, bFont);

                // posX only advances when a column was actually drawn, so missing records leave no
                // empty gap between columns.
                posX += (int)(160f * _scaleFactor);
            }

            pos.Y = posTop;
            if (vuCalRecordBeforeLast != null)
            {
                pos.Y += nFont.Height;
                graph.DrawString(TextResources.GetText(6847, "Vorletzte") + ":", bFont, Brushes.Black, posX, pos.Y);
                pos.Y += nFont.Height;

                drawDetailCalibration(graph, vuCalRecordBeforeLast, pos, posX, nFont, bFont);

                posX += (int)(160f * _scaleFactor);
            }

            pos.Y = posTop;
            if (vuCalRecordBeforeBeforeLast != null)
            {
                pos.Y += nFont.Height;
                graph.DrawString(TextResources.GetText(7331, "Vor-Vorletzte") + ":", bFont, Brushes.Black, posX, pos.Y);
                pos.Y += nFont.Height;

                drawDetailCalibration(graph, vuCalRecordBeforeBeforeLast, pos, posX, nFont, bFont);

                posX += (int)(160f * _scaleFactor);
            }

            pos.Y = posTop;
            if (vuCalRecordInstall != null)
            {
                pos.Y += nFont.Height;
                graph.DrawString(TextResources.GetText(5983, "Installation") + ":", bFont, Brushes.Black, posX, pos.Y);
                pos.Y += nFont.Height;

                drawDetailCalibration(graph, vuCalRecordInstall, pos, posX, nFont, bFont);

                posX += (int)(160f * _scaleFactor);
            }
        }
    }

    /// <summary>
    /// Draws ten rows for one calibration record. Rectangle is a struct passed by value, so the Y
    /// advances made here change only this copy, which is why the caller resets pos.Y to posTop
    /// before each column.
    /// </summary>
    private void drawDetailCalibration(PGraphics Zf, VuCalibrationRecord calibration, Rectangle pos, int posX, System.Drawing.Font font, System.Drawing.Font bFont)
    {
        DateTime time = TimeUtils.ToDisplaytime(calibration.CalibrationRecord.OldTimeValue, IsDisplayUtc, TimeZoneInfo);
        Zf.DrawString(time.ToShortDateString() + " " + time.ToShortTimeString(), nFont, Brushes.Black, posX, pos.Y);
        pos.Y += nFont.Height;
        // A new time value in year 2106 or later is shown as an empty row. Y still advances so
        // that the rows below stay aligned with their labels.
        if (calibration.CalibrationRecord.NewTimeValue.Year < 2106)
        {
            time = TimeUtils.ToDisplaytime(calibration.CalibrationRecord.NewTimeValue, IsDisplayUtc, TimeZoneInfo);
            Zf.DrawString(time.ToShortDateString() + " " + time.ToShortTimeString(), nFont, Brushes.Black, posX, pos.Y);
        }
        pos.Y += nFont.Height;
        Zf.DrawString(calibration.CalibrationRecord.VehicleIdentificationNumber, nFont, Brushes.Black, posX, pos.Y);
        // The += inside the argument moves Y down one row before this string is drawn, and the
        // same applies to the calls below.
        Zf.DrawString(calibration.CalibrationRecord.VehicleRegistrationIdentification.ToString(), nFont, Brushes.Black, posX, pos.Y += nFont.Height);
        string value = $"{calibration.CalibrationRecord.OldOdometerValue}";
        // The new odometer value is appended in parentheses only below this limit; for example,
        // old 120000 and new 0 give "120000 (0)".
        if (calibration.CalibrationRecord.NewOdometerValue < 16777000)
        {
            value += $" ({calibration.CalibrationRecord.NewOdometerValue})";
        }
        Zf.DrawString(value, nFont, Brushes.Black, posX, pos.Y += nFont.Height);
        Zf.DrawString(calibration.CalibrationRecord.AuthorisedSpeed.ToString(), nFont, Brushes.Black, posX, pos.Y += nFont.Height);
        Zf.DrawString(calibration.CalibrationRecord.KConstantOfRecordingEquipment.ToString(), nFont, Brushes.Black, posX, pos.Y += nFont.Height);
        // The stored circumference is divided by 8; for example, a raw value of 25600 prints as
        // "3200.00 mm".
        double tyreCircumference = calibration.CalibrationRecord.LTyreCircumference / 8.0;
        Zf.DrawString(tyreCircumference.ToString("0.00") + " mm", nFont, Brushes.Black, posX, pos.Y += nFont.Height);
        Zf.DrawString(calibration.CalibrationRecord.TyreSize, nFont, Brushes.Black, posX, pos.Y += nFont.Height);
        Zf.DrawString(calibration.CalibrationRecord.NextCalibrationDate.ToShortDateString(), nFont, Brushes.Black, posX, pos.Y += nFont.Height);
    }

    /// <summary>
    /// Lists the data sources whose period overlaps startDate to endDate plus one day. Only card
    /// and vehicle-unit activity references with a non-null source are kept. Each entry is drawn at
    /// the shared cursor, and ignored data and technical details are added below it.
    /// </summary>
    internal void ReferencesList(PGraphics Zf, Rectangle rectangleZf, DateTime startDate, DateTime endDate, ToggleSpot toggleSpot, bool printing)
    {
        List<RefInfo> references = new List<RefInfo>();
        // entryIndent is the indent of each entry line and detailIndent is the deeper indent of the
        // ignored-data and tech-info lines beneath an entry.
        float entryIndent = 120f * _scaleFactor;
        float detailIndent = 150f * _scaleFactor;
        foreach (RefInfo value in Rules.RefInfos.Values)
        {
            // A reference is kept unless it ends before startDate or starts after the day
            // following endDate. For example, a source starting on that following day is still
            // listed.
            if (!(value.To < startDate) && !(value.From > endDate.AddDays(1.0)) && value.Reference.Source != null)
            {
                // Reference types not named here, like VuDownload, fall out of the switch without
                // being added.
                switch (value.Reference.Type)
                {
                    case ReferenceTypes.DCC:
                    case ReferenceTypes.Card1:
                    case ReferenceTypes.Card2:
                    case ReferenceTypes.DriverActivity1:
                    case ReferenceTypes.DriverActivity2:
                    case ReferenceTypes.VuActivity:
                        {
                            references.Add(value);
                            break;
                        }
                    case ReferenceTypes.VuDownload:
                        {
                            continue;
                        }
                }
            }
        }
        string text;
        if (references.Count == 1)
        {
            text = TextResources.GetText(6016, "{0} Referenz: ", references.Count);
        }
        else
        {
            text = TextResources.GetText(6017, "{0} Referenzen: ", references.Count);
        }
        // The header does not advance Y, so the first entry is drawn on the same row, shifted
        // right by entryIndent.
        Zf.DrawString(text, nFont, _brushForeGround, pos.X, pos.Y);
        // " -" works as a marker: it is overwritten as soon as any entry is processed, so it
        // survives only for an empty list and is then printed after the loop.
        text = " -";
        // The toggle is placed only on screen, never when printing, and only for more than four
        // entries.
        if (toggleSpot != null && !printing && references.Count > 4)
        {
            toggleSpot.DisplayAt((Graphics)Zf, new Point(pos.X + 2, pos.Y + (int)nFont.GetHeight() + 4));
        }
        for (int i = 0; i < references.Count; i++)
        {
            // When collapsed, entries 0 and 1 are drawn, then a summary line replaces the middle
            // ones, and i jumps so that the loop's increment lands on the last entry. For example,
            // with 7 entries it draws indices 0 and 1, then "4 more", then index 6.
            if (toggleSpot != null && !toggleSpot.IsOn && i == 2 && references.Count > 4)
            {
                text = TextResources.GetText(5623, ".. {0} weitere Referenzdaten ..", references.Count - 3) + " \n";
                Zf.DrawString(text, nFont, _brushForeGround, pos.X + entryIndent, pos.Y);
                i = references.Count - 2;
                pos.Y += (int)nFont.GetHeight();
                continue;
            }
            text = "";
            RefInfo refInfo = references[i];
            switch (refInfo.Reference.Type)
            {
                case ReferenceTypes.DCC:
                case ReferenceTypes.Card1:
                case ReferenceTypes.Card2:
                case ReferenceTypes.DriverActivity1:
                case ReferenceTypes.DriverActivity2:
                    text = TextResources.GetText(4259, "Karte");
                    break;
                case ReferenceTypes.VuActivity:
                    text = TextResources.GetText(4719, "Fahrzeugeinheit");
                    break;
                default:
                    continue;
            }
            // The format arguments are, in order: the source with its country code, the
            // display-time download moment, the start date and the end date of the data.
            text = text + " " + TextResources.GetText(4830, "{0}, Daten von {2} bis {3}, Download vom {1: dd.MM.yyyy HH:mm}", refInfo.Reference.SourceStr_CountryCodeBehind.Trim(), TimeUtils.ToDisplaytime(refInfo.Reference.CollectionDateTime, IsDisplayUtc, TimeZoneInfo), refInfo.From.ToShortDateString(), refInfo.To.ToShortDateString());
            Zf.DrawString(text, nFont, _brushForeGround, pos.X + entryIndent, pos.Y);
            pos.Y += (int)nFont.GetHeight();
            // Ignored data is listed in _brushDrive at the deeper indent. Reasons other than a
            // parsing issue or a failed signature check get an empty reason text.
            if (refInfo.Reference.HasIgnoredData)
            {
                text = TextResources.GetText(8068, "Fehlende Fahrzeugdaten:");
                Zf.DrawString(text, nFont, _brushDrive, pos.X + detailIndent, pos.Y);
                pos.Y += (int)nFont.GetHeight();
                foreach (ReferenceIgnoredData ignoredData in refInfo.Reference.IgnoredDataList)
                {
                    string reason = "";
                    if (ignoredData.ErrorType == IgnoredDataReason.DataCorrupt)
                    {
                        reason = TextResources.GetText(8069, "Datenfehler");
                    }
                    else if (ignoredData.ErrorType == IgnoredDataReason.InvalidSignature)
                    {
                        reason = TextResources.GetText(5425, "Signaturfehler");
                    }
                    // A day-based entry shows the day as a short date; otherwise the node id is
                    // shown in hexadecimal.
                    if (ignoredData.Day.HasValue)
                    {
                        text = $"{TextResources.GetText(7341, "Tag")}: {ignoredData.Day.Value:d} - {reason}";
                    }
                    else
                    {
                        text = $"NodeId: {ignoredData.NodeId:X} - {reason}";
                    }
                    Zf.DrawString(text, nFont, _brushDrive, pos.X + detailIndent, pos.Y);
                    pos.Y += (int)nFont.GetHeight();
                }
            }
            // Technical details appear only with the expert or police-control licence and with
            // showTechdata set.
            if (!_isLicenceExpertOrPoliceControl || !showTechdata)
            {
                continue;
            }
            if (refInfo.Reference.Type == ReferenceTypes.Card1 || refInfo.Reference.Type == ReferenceTypes.VuActivity)
            {
                // For VuActivity references TechinfoString returns an empty string, so only Card1
                // entries actually get a tech line.
                text = TechinfoString(refInfo.Reference, extended: true);
                if (text.Length > 0)
                {
                    DrawTextInMoreLinesIfTooBig(Zf, rectangleZf, ref pos, nFont, _brushForeGround, (int)detailIndent, text);
                }
            }
        }
        if (text == " -")
        {
            Zf.DrawString(text, nFont, _brushForeGround, pos.X + entryIndent, pos.Y);
            pos.Y += (int)nFont.GetHeight();
        }
    }

    /// <summary>
    /// Caches both variants of the tech string for the reference id last requested, so repeated
    /// calls for the same reference skip parsing. When the gate conditions fail, it returns an
    /// empty string and leaves the cache untouched. A VuActivity reference caches empty strings.
    /// </summary>
    private string TechinfoString(ReferenceData rd, bool extended)
    {
        if (!_isLicenceExpertOrPoliceControl || !showTechdata || rd.Techdata == null)
        {
            return "";
        }
        if (rd.IxReference != _techinfoStringId)
        {
            _techinfoStringId = rd.IxReference;
            _techinfoString = "";
            _techinfoStringExtended = "";
            switch (rd.Type)
            {
                case ReferenceTypes.Card1:
                    ParseCardTechInfo(rd.Techdata, ref _techinfoStringExtended, ref _techinfoString);
                    break;
                case ReferenceTypes.VuActivity:
                    break;
            }
        }
        if (!extended)
        {
            return _techinfoString;
        }
        return _techinfoStringExtended;
    }

    /// <summary>
    /// Parses the card data on every call, without the cache, and applies the same licence and
    /// showTechdata gate.
    /// </summary>
    public string ParseCardTechInfo(byte[] techdata, bool extended)
    {
        if (!_isLicenceExpertOrPoliceControl || !showTechdata || techdata == null)
        {
            return "";
        }
        string techinfoString = "";
        string techinfoStringExtended = "";
        ParseCardTechInfo(techdata, ref techinfoStringExtended, ref techinfoString);
        if (!extended)
        {
            return techinfoString;
        }
        return techinfoStringExtended;
    }

    /// <summary>
    /// Reads a CardIccIdentification from the raw bytes and fills both strings with the same fields
    /// under short and long labels. The manufacturer code is formatted in hexadecimal.
    /// </summary>
    private void ParseCardTechInfo(byte[] techdata, ref string techinfoStringExtended, ref string techinfoString)
    {
        CardIccIdentification cardIccIdentification = new CardIccIdentification(new BsBufferItem(techdata));
        techinfoString = TextResources.GetText(4755, "Herst.: {0}, {1} SN: {2} {3}", cardIccIdentification.CardExtendedSerialNumber.ManufacturerCode.ToString("X"), cardIccIdentification.CardApprovalNumber, cardIccIdentification.CardExtendedSerialNumber.SerialNumber, cardIccIdentification.CardExtendedSerialNumber.MonthYear);
        techinfoStringExtended = TextResources.GetText(4756, "Herstellercode: {0} Typenprüfung: {1} SN: {2} {3}", cardIccIdentification.CardExtendedSerialNumber.ManufacturerCode.ToString("X"), cardIccIdentification.CardApprovalNumber, cardIccIdentification.CardExtendedSerialNumber.SerialNumber, cardIccIdentification.CardExtendedSerialNumber.MonthYear);
    }

    /// <summary>
    /// Returns the taller of the two logo heights and moves pos.Y down by that height plus 10. For
    /// example, heights of 40 and 32 return 40 and advance pos.Y by 50.
    /// </summary>
    internal int DrawTopLogos(PGraphics graph, string partner_logo_url, Rectangle zf)
    {
        int result = 0;
        if (!string.IsNullOrEmpty(partner_logo_url))
        {
            try
            {
                // A value starting with "http" is loaded from the web; anything else is opened as
                // a file path. If loading or drawing fails, the missing-logo text is drawn instead
                // and result stays 0.
                using (var bitmap = partner_logo_url.StartsWith("http") ? BitmapFromWeb(partner_logo_url) : new Bitmap(partner_logo_url))
                {
                    result = ResizeToMaxHeightAndDrawLogo(graph, bitmap, pos.X, pos.Y, 40, partner_logo_url).Height;
                }
            }
            catch
            {
                ResizeToMaxHeightAndDrawLogo(graph, null, pos.X, pos.Y, 40, partner_logo_url);
            }
        }
        // The product logo is right-aligned to zf.Right, and its height still counts toward the
        // returned height.
        Size size = ResizeToMaxHeightAndDrawLogo(graph, illustrator_imgs.TachoPlus_logo_Back_white, zf.Right, pos.Y, 40, "TachoPlus logo", drawOnRightSide: true);
        if (size.Height > result)
        {
            result = size.Height;
        }
        pos.Y += result + 10;
        return result;
    }

    /// <summary>
    /// Shrinks images taller than maxHeight and returns the size that was drawn. For a null image,
    /// it writes a missing-logo text at the shared cursor, not at x and y, and returns 0 by 0.
    /// </summary>
    private Size ResizeToMaxHeightAndDrawLogo(PGraphics graph, Bitmap image, int x, int y, int maxHeight, string imageName, bool drawOnRightSide = false)
    {
        int width = 0;
        int height = 0;
        if (image == null)
        {
            string text = TextResources.GetText(4477, "Fehlendes Logo:") + " " + imageName + ")";
            using (var missingFont = new System.Drawing.Font(MainProperties.DefaultFontName, GetFontSize(9f)))
            {
                graph.DrawString(text, missingFont, Brushes.Black, pos);
            }
        }
        else
        {
            Bitmap original = image;
            if (image.Height > maxHeight)
            {
                image = GraphicsUtils.ResizeBitmap(image, maxHeight);
            }
            width = image.Width;
            height = image.Height;
            if (drawOnRightSide)
            {
                // On the right side, x is the right edge, so the width is subtracted to find the
                // left edge.
                x -= width;
            }
            graph.DrawImage(image, x, y, width, height);
            if (!ReferenceEquals(image, original))
            {
                image.Dispose();
            }
        }
        return new Size(width, height);
    }
}
