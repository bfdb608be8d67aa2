using GaltaFen.DataContract.Infringements;

 

namespace TachoPlus.Infringements
{
    public partial class InfringementDefinition
    {
        /// <summary>
        /// Sets the Portuguese fine range, severity class and article reference for one
        /// infringement, in place. Numbers without a case leave every field as it was, so a caller
        /// sees the previous values and not a zeroed fine. In each banded case the bands are tested
        /// lowest first and the last test is the complement of the one before, so exactly one band
        /// is always written.
        /// </summary>
        private void AddPortugalFines(InfringementBaseWithFines infri)
        {
            switch (infri.Number)
            {
                case InfringementNumber.Num2:
                    //Art18 1.a
                    //Art18 1.b
                    //Art18 1.c
                    if (infri.InjuryValue.TotalMinutes < 60)
                    {
                        infri.Amount.Min = 204;
                        infri.Amount.Max = 918;
                        infri.TBNumber = "Artº18 Nº1 a)";
                        infri.Infrikind = InfringementKind.Less;
                    }
                    else if (infri.InjuryValue.TotalMinutes < 120)
                    {
                        infri.Amount.Min = 612;
                        infri.Amount.Max = 4080;
                        infri.TBNumber = "Artº18 Nº1 b)";
                        infri.Infrikind = InfringementKind.More;
                    }
                    else if (infri.InjuryValue.TotalMinutes >= 120)
                    {
                        infri.Amount.Min = 2040;
                        infri.Amount.Max = 30600;
                        infri.TBNumber = "Artº18 Nº1 c)";
                        infri.Infrikind = InfringementKind.VeryMore;
                    }
                    break;
                // Num3 and Num45 share the same bands and the Nº2 reference. A change for one
                // changes both.
                case InfringementNumber.Num3:
                case InfringementNumber.Num45:
                    //Art18 2.a
                    //Art18 2.b
                    //Art18 2.c
                    if (infri.InjuryValue.TotalMinutes < 60)
                    {
                        infri.Amount.Min = 204;
                        infri.Amount.Max = 918;
                        infri.TBNumber = "Artº18 Nº2 a)";
                        infri.Infrikind = InfringementKind.Less;
                    }
                    else if (infri.InjuryValue.TotalMinutes < 120)
                    {
                        infri.Amount.Min = 612;
                        infri.Amount.Max = 4080;
                        infri.TBNumber = "Artº18 Nº2 b)";
                        infri.Infrikind = InfringementKind.More;
                    }
                    else if (infri.InjuryValue.TotalMinutes >= 120)
                    {
                        infri.Amount.Min = 2040;
                        infri.Amount.Max = 30600;
                        infri.TBNumber = "Artº18 Nº2 c)";
                        infri.Infrikind = InfringementKind.VeryMore;
                    }
                    break;
                case InfringementNumber.Num10:
                    //Art18 3.a
                    //Art18 3.b
                    //Art18 3.c
                    if (infri.InjuryValue.TotalMinutes < 240)
                    {
                        infri.Amount.Min = 204;
                        infri.Amount.Max = 918;
                        infri.TBNumber = "Artº18 Nº3 a)";
                        infri.Infrikind = InfringementKind.Less;
                    }
                    else if (infri.InjuryValue.TotalMinutes < 840)
                    {
                        infri.Amount.Min = 612;
                        infri.Amount.Max = 4080;
                        infri.TBNumber = "Artº18 Nº3 b)";
                        infri.Infrikind = InfringementKind.More;
                    }
                    else if (infri.InjuryValue.TotalMinutes >= 840)
                    {
                        infri.Amount.Min = 2040;
                        infri.Amount.Max = 30600;
                        infri.TBNumber = "Artº18 Nº3 c)";
                        infri.Infrikind = InfringementKind.VeryMore;
                    }
                    break;
                case InfringementNumber.Num11:
                    //Art18 4.a
                    //Art18 4.b
                    //Art18 4.c
                    if (infri.InjuryValue.TotalMinutes < 600)
                    {
                        infri.Amount.Min = 204;
                        infri.Amount.Max = 918;
                        infri.TBNumber = "Artº18 Nº4 a)";
                        infri.Infrikind = InfringementKind.Less;
                    }
                    else if (infri.InjuryValue.TotalMinutes < 1350)
                    {
                        infri.Amount.Min = 612;
                        infri.Amount.Max = 4080;
                        infri.TBNumber = "Artº18 Nº4 b)";
                        infri.Infrikind = InfringementKind.More;
                    }
                    else if (infri.InjuryValue.TotalMinutes >= 1350)
                    {
                        infri.Amount.Min = 2040;
                        infri.Amount.Max = 30600;
                        infri.TBNumber = "Artº18 Nº4 c)";
                        infri.Infrikind = InfringementKind.VeryMore;
                    }
                    break;
                case InfringementNumber.Num7:
                    //Art19 1.a
                    //Art19 1.b
                    //Art19 1.c
                    if (infri.InjuryValue.TotalMinutes < 30)
                    {
                        infri.Amount.Min = 204;
                        infri.Amount.Max = 918;
                        infri.TBNumber = "Artº19 Nº1 a)";
                        infri.Infrikind = InfringementKind.Less;
                    }
                    else if (infri.InjuryValue.TotalMinutes < 90)
                    {
                        infri.Amount.Min = 612;
                        infri.Amount.Max = 4080;
                        infri.TBNumber = "Artº19 Nº1 b)";
                        infri.Infrikind = InfringementKind.More;
                    }
                    else if (infri.InjuryValue.TotalMinutes >= 90)
                    {
                        infri.Amount.Min = 2040;
                        infri.Amount.Max = 30600;
                        infri.TBNumber = "Artº19 Nº1 c)";
                        infri.Infrikind = InfringementKind.VeryMore;
                    }
                    break;
                case InfringementNumber.Num4:
                    //Art19 2.a
                    //Art19 2.b
                    //Art19 2.c
                    if (infri.InjuryValue.TotalMinutes < 6)
                    {
                        infri.Amount.Min = 204;
                        infri.Amount.Max = 918;
                        infri.TBNumber = "Artº19 Nº2 a)";
                        infri.Infrikind = InfringementKind.Less;
                    }
                    else if (infri.InjuryValue.TotalMinutes < 15)
                    {
                        infri.Amount.Min = 612;
                        infri.Amount.Max = 4080;
                        infri.TBNumber = "Artº19 Nº2 b)";
                        infri.Infrikind = InfringementKind.More;
                    }
                    else if (infri.InjuryValue.TotalMinutes >= 15)
                    {
                        infri.Amount.Min = 2040;
                        infri.Amount.Max = 30600;
                        infri.TBNumber = "Artº19 Nº2 c)";
                        infri.Infrikind = InfringementKind.VeryMore;
                    }
                    break;
                case InfringementNumber.Num5:
                    //Art20 1.a
                    //Art20 1.b
                    //Art20 1.c
                    if (infri.InjuryValue.TotalMinutes < 60)
                    {
                        infri.Amount.Min = 204;
                        infri.Amount.Max = 918;
                        infri.TBNumber = "Artº20 Nº1 a)";
                        infri.Infrikind = InfringementKind.Less;
                    }
                    else if (infri.InjuryValue.TotalMinutes < 150)
                    {
                        infri.Amount.Min = 612;
                        infri.Amount.Max = 4080;
                        infri.TBNumber = "Artº20 Nº1 b)";
                        infri.Infrikind = InfringementKind.More;
                    }
                    else if (infri.InjuryValue.TotalMinutes >= 150)
                    {
                        infri.Amount.Min = 2040;
                        infri.Amount.Max = 30600;
                        infri.TBNumber = "Artº20 Nº1 c)";
                        infri.Infrikind = InfringementKind.VeryMore;
                    }
                    break;
                case InfringementNumber.Num6:
                    //Art20 2.a
                    //Art20 2.b
                    //Art20 2.c
                    if (infri.InjuryValue.TotalMinutes < 60)
                    {
                        infri.Amount.Min = 204;
                        infri.Amount.Max = 918;
                        infri.TBNumber = "Artº20 Nº2 a)";
                        infri.Infrikind = InfringementKind.Less;
                    }
                    else if (infri.InjuryValue.TotalMinutes < 120)
                    {
                        infri.Amount.Min = 612;
                        infri.Amount.Max = 4080;
                        infri.TBNumber = "Artº20 Nº2 b)";
                        infri.Infrikind = InfringementKind.More;
                    }
                    else if (infri.InjuryValue.TotalMinutes >= 120)
                    {
                        infri.Amount.Min = 2040;
                        infri.Amount.Max = 30600;
                        infri.TBNumber = "Artº20 Nº2 c)";
                        infri.Infrikind = InfringementKind.VeryMore;
                    }
                    break;

                // Num14 always takes the Nº5 bands. Num30 and Num37 take Nº5 only when the
                // infringement's Duration is 24 h or more, and otherwise take the tighter Nº6
                // bands. Example: Num30 with 200 minutes of excess gives Nº5 b) when Duration is
                // 30 h, but Nº6 b) when Duration is 20 h.
                case InfringementNumber.Num14:
                case InfringementNumber.Num30:
                case InfringementNumber.Num37:
                    //Art20 5.a
                    //Art20 5.b
                    //Art20 5.c
                    //Art20 6.a
                    //Art20 6.b
                    //Art20 6.c
                    if ((infri.Number == InfringementNumber.Num14) ||
                       (infri.Duration.TotalHours >= 24))
                    {
                        if (infri.InjuryValue.TotalMinutes < 180)
                        {
                            infri.Amount.Min = 204;
                            infri.Amount.Max = 918;
                            infri.TBNumber = "Artº20 Nº5 a)";
                            infri.Infrikind = InfringementKind.Less;
                        }
                        else if (infri.InjuryValue.TotalMinutes < 540)
                        {
                            infri.Amount.Min = 612;
                            infri.Amount.Max = 4080;
                            infri.TBNumber = "Artº20 Nº5 b)";
                            infri.Infrikind = InfringementKind.More;
                        }
                        else if (infri.InjuryValue.TotalMinutes >= 540)
                        {
                            infri.Amount.Min = 2040;
                            infri.Amount.Max = 30600;
                            infri.TBNumber = "Artº20 Nº5 c)";
                            infri.Infrikind = InfringementKind.VeryMore;
                        }
                    }
                    else
                    {
                        if (infri.InjuryValue.TotalMinutes < 120)
                        {
                            infri.Amount.Min = 204;
                            infri.Amount.Max = 918;
                            infri.TBNumber = "Artº20 Nº6 a)";
                            infri.Infrikind = InfringementKind.Less;
                        }
                        else if (infri.InjuryValue.TotalMinutes < 240)
                        {
                            infri.Amount.Min = 612;
                            infri.Amount.Max = 4080;
                            infri.TBNumber = "Artº20 Nº6 b)";
                            infri.Infrikind = InfringementKind.More;
                        }
                        else if (infri.InjuryValue.TotalMinutes >= 240)
                        {
                            infri.Amount.Min = 2040;
                            infri.Amount.Max = 30600;
                            infri.TBNumber = "Artº20 Nº6 c)";
                            infri.Infrikind = InfringementKind.VeryMore;
                        }
                    }
                    break;

                // Num15 uses the 120 and 240 minute limits but writes the Nº2 reference. Changing
                // the text changes what is reported, not the amounts.
                case InfringementNumber.Num15:
                    if (infri.InjuryValue.TotalMinutes < 120)
                    {
                        infri.Amount.Min = 204;
                        infri.Amount.Max = 918;
                        infri.TBNumber = "Artº20 Nº2 a)";
                        infri.Infrikind = InfringementKind.Less;
                    }
                    else if (infri.InjuryValue.TotalMinutes < 240)
                    {
                        infri.Amount.Min = 612;
                        infri.Amount.Max = 4080;
                        infri.TBNumber = "Artº20 Nº2 b)";
                        infri.Infrikind = InfringementKind.More;
                    }
                    else if (infri.InjuryValue.TotalMinutes >= 240)
                    {
                        infri.Amount.Min = 2040;
                        infri.Amount.Max = 30600;
                        infri.TBNumber = "Artº20 Nº2 c)";
                        infri.Infrikind = InfringementKind.VeryMore;
                    }
                    break;
                // The cases below have fixed amounts with no banding. They always report the Less
                // class and an empty reference, whatever the excess.
                case InfringementNumber.Num31:
                case InfringementNumber.Num32:
                    infri.Amount.Min = 600;
                    infri.Amount.Max = 1800;
                    infri.TBNumber = "";
                    infri.Infrikind = InfringementKind.Less;
                    break;
                // Num34 has the same amounts as the group below, but it is kept as a separate case
                // from Num31 and Num32, which use 600 to 1800.
                case InfringementNumber.Num34:
                    infri.Amount.Min = 612;
                    infri.Amount.Max = 1531;
                    infri.TBNumber = "";
                    infri.Infrikind = InfringementKind.Less;
                    break;
                case InfringementNumber.Num8:
                case InfringementNumber.Num12:
                case InfringementNumber.Num17:
                case InfringementNumber.Num18:
                case InfringementNumber.Num19:
                case InfringementNumber.Num20:
                case InfringementNumber.Num27:
                case InfringementNumber.Num36:
                    infri.Amount.Min = 612;
                    infri.Amount.Max = 1531;
                    infri.TBNumber = "";
                    infri.Infrikind = InfringementKind.Less;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Sets the Italian fines. Unlike the other tables, every case here sets Min equal to Max
        /// and copies Min into InfriAmount as a double. Numbers not listed leave all fields,
        /// including InfriAmount, unchanged.
        /// </summary>
        private void AddItalyFines(InfringementBaseWithFines infri)
        {
            switch (infri.Number)
            {
                case InfringementNumber.Num8:
                case InfringementNumber.Num17:
                case InfringementNumber.Num18:

                    infri.Amount.Min = 100;
                    infri.Amount.Max = 100;
                    infri.TBNumber = "Dlg.234/07 Art.5 e 9";
                    infri.Infrikind = InfringementKind.Less;
                    infri.InfriAmount = (double)infri.Amount.Min;

                    break;

                case InfringementNumber.Num12:

                    infri.Amount.Min = 260;
                    infri.Amount.Max = 260;
                    // The test is strictly greater than 6 hours, so an excess of exactly 6 h keeps
                    // 260. Only 6 h plus any fraction gives 520.
                    if (infri.InjuryValue.TotalHours > 6)
                    {
                        infri.Amount.Min = 520;
                        infri.Amount.Max = 520;
                    }

                    infri.TBNumber = "Dlg.234/07 Art.5 e 9";
                    infri.Infrikind = InfringementKind.Less;
                    // This copy must stay after the 520 override. Moving it above would report 260
                    // for long excesses.
                    infri.InfriAmount = (double)infri.Amount.Min;

                    break;

                case InfringementNumber.Num36:

                    infri.Amount.Min = 300;
                    infri.Amount.Max = 300;
                    infri.TBNumber = "Dlg.234/07 Art.5 e 9";
                    infri.Infrikind = InfringementKind.Less;
                    // This is the only case in this file that fills Amount.Driver. The other cases
                    // leave Driver as it was.
                    infri.Amount.Driver = infri.Amount.Min;
                    infri.InfriAmount = (double)infri.Amount.Min;

                    break;

                // Num31, Num32, Num34, Num35, Num43 and Num24 all carry the same 52 flat fine and
                // the same reference, each in its own case. Keep them in step when editing.
                case InfringementNumber.Num31:
                case InfringementNumber.Num32:

                    infri.Amount.Min = 52;
                    infri.Amount.Max = 52;
                    infri.TBNumber = "L. 727/78 Art.19";
                    infri.Infrikind = InfringementKind.Less;
                    infri.InfriAmount = (double)infri.Amount.Min;

                    break;

                case InfringementNumber.Num34:
                case InfringementNumber.Num35:
                
                    infri.Amount.Min = 52;
                    infri.Amount.Max = 52;
                    infri.TBNumber = "L. 727/78 Art.19";
                    infri.Infrikind = InfringementKind.Less;
                    infri.InfriAmount = (double)infri.Amount.Min;

                    break;

                case InfringementNumber.Num43:
                
                    infri.Amount.Min = 52;
                    infri.Amount.Max = 52;
                    infri.TBNumber = "L. 727/78 Art.19";
                    infri.Infrikind = InfringementKind.Less;
                    infri.InfriAmount = (double)infri.Amount.Min;

                    break;

                case InfringementNumber.Num24:

                    infri.Amount.Min = 52;
                    infri.Amount.Max = 52;
                    infri.TBNumber = "L. 727/78 Art.19";
                    infri.Infrikind = InfringementKind.Less;
                    infri.InfriAmount = (double)infri.Amount.Min;

                    break;

            }
        }
        
        /// <summary>
        /// Sets the Croatian fine ranges. Every case writes an empty TBNumber, so no article
        /// reference is produced for Croatia. The band order rules are the same as for Portugal:
        /// lowest band first, with each limit belonging to the next band.
        /// </summary>
        private void AddCroatiaFines(InfringementBaseWithFines infri)
        {
            switch (infri.Number)
            {
                case InfringementNumber.Num2:
                    if (infri.InjuryValue.TotalMinutes < 60)
                    {
                        infri.Amount.Min = 300;
                        infri.Amount.Max = 3000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.Less;
                    }
                    else if (infri.InjuryValue.TotalMinutes < 120)
                    {
                        infri.Amount.Min = 500;
                        infri.Amount.Max = 4000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.More;
                    }
                    else if (infri.InjuryValue.TotalMinutes >= 120)
                    {
                        infri.Amount.Min = 700;
                        infri.Amount.Max = 6000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.VeryMore;
                    }
                    break;
                case InfringementNumber.Num3:
                case InfringementNumber.Num45:
                    if (infri.InjuryValue.TotalMinutes < 60)
                    {
                        infri.Amount.Min = 300;
                        infri.Amount.Max = 3000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.Less;
                    }
                    else if (infri.InjuryValue.TotalMinutes < 120)
                    {
                        infri.Amount.Min = 500;
                        infri.Amount.Max = 4000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.More;
                    }
                    else if (infri.InjuryValue.TotalMinutes >= 120)
                    {
                        infri.Amount.Min = 700;
                        infri.Amount.Max = 6000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.VeryMore;
                    }
                    break;
                case InfringementNumber.Num10:
                    if (infri.InjuryValue.TotalMinutes < 240)
                    {
                        infri.Amount.Min = 300;
                        infri.Amount.Max = 3000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.Less;
                    }
                    else if (infri.InjuryValue.TotalMinutes < 840)
                    {
                        infri.Amount.Min = 500;
                        infri.Amount.Max = 4000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.More;
                    }
                    else if (infri.InjuryValue.TotalMinutes >= 840)
                    {
                        infri.Amount.Min = 700;
                        infri.Amount.Max = 6000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.VeryMore;
                    }
                    break;
                case InfringementNumber.Num11:
                    if (infri.InjuryValue.TotalMinutes < 600)
                    {
                        infri.Amount.Min = 300;
                        infri.Amount.Max = 3000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.Less;
                    }
                    else if (infri.InjuryValue.TotalMinutes < 1230)
                    {
                        infri.Amount.Min = 500;
                        infri.Amount.Max = 4000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.More;
                    }
                    else if (infri.InjuryValue.TotalMinutes >= 1230)
                    {
                        infri.Amount.Min = 700;
                        infri.Amount.Max = 6000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.VeryMore;
                    }
                    break;
                case InfringementNumber.Num7:
                    if (infri.InjuryValue.TotalMinutes < 30)
                    {
                        infri.Amount.Min = 300;
                        infri.Amount.Max = 3000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.Less;
                    }
                    else if (infri.InjuryValue.TotalMinutes < 60)
                    {
                        infri.Amount.Min = 500;
                        infri.Amount.Max = 4000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.More;
                    }
                    else if (infri.InjuryValue.TotalMinutes >= 60)
                    {
                        infri.Amount.Min = 700;
                        infri.Amount.Max = 6000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.VeryMore;
                    }
                    break;
                case InfringementNumber.Num4:
                    if (infri.InjuryValue.TotalMinutes < 6)
                    {
                        infri.Amount.Min = 300;
                        infri.Amount.Max = 3000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.Less;
                    }
                    else if (infri.InjuryValue.TotalMinutes < 15)
                    {
                        infri.Amount.Min = 500;
                        infri.Amount.Max = 4000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.More;
                    }
                    else if (infri.InjuryValue.TotalMinutes >= 15)
                    {
                        infri.Amount.Min = 700;
                        infri.Amount.Max = 6000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.VeryMore;
                    }
                    break;
                case InfringementNumber.Num5:
                    if (infri.InjuryValue.TotalMinutes < 60)
                    {
                        infri.Amount.Min = 300;
                        infri.Amount.Max = 3000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.Less;
                    }
                    else if (infri.InjuryValue.TotalMinutes < 150)
                    {
                        infri.Amount.Min = 500;
                        infri.Amount.Max = 4000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.More;
                    }
                    else if (infri.InjuryValue.TotalMinutes >= 150)
                    {
                        infri.Amount.Min = 700;
                        infri.Amount.Max = 6000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.VeryMore;
                    }
                    break;
                case InfringementNumber.Num6:
                    if (infri.InjuryValue.TotalMinutes < 60)
                    {
                        infri.Amount.Min = 300;
                        infri.Amount.Max = 3000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.Less;
                    }
                    else if (infri.InjuryValue.TotalMinutes < 120)
                    {
                        infri.Amount.Min = 500;
                        infri.Amount.Max = 4000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.More;
                    }
                    else if (infri.InjuryValue.TotalMinutes >= 120)
                    {
                        infri.Amount.Min = 700;
                        infri.Amount.Max = 6000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.VeryMore;
                    }
                    break;
                // Num14, Num30 and Num15 have separate cases here. Num30 has no 24 h Duration
                // split and always uses the 120 and 240 limits, and Num37 has no case at all, so
                // it stays unchanged.
                case InfringementNumber.Num14:
                    if (infri.InjuryValue.TotalMinutes < 180)
                    {
                        infri.Amount.Min = 300;
                        infri.Amount.Max = 3000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.Less;
                    }
                    else if (infri.InjuryValue.TotalMinutes < 540)
                    {
                        infri.Amount.Min = 500;
                        infri.Amount.Max = 4000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.More;
                    }
                    else if (infri.InjuryValue.TotalMinutes >= 540)
                    {
                        infri.Amount.Min = 700;
                        infri.Amount.Max = 6000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.VeryMore;
                    }
                    break;
                case InfringementNumber.Num30:
                    if (infri.InjuryValue.TotalMinutes < 120)
                    {
                        infri.Amount.Min = 300;
                        infri.Amount.Max = 3000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.Less;
                    }
                    else if (infri.InjuryValue.TotalMinutes < 240)
                    {
                        infri.Amount.Min = 500;
                        infri.Amount.Max = 4000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.More;
                    }
                    else if (infri.InjuryValue.TotalMinutes >= 240)
                    {
                        infri.Amount.Min = 700;
                        infri.Amount.Max = 6000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.VeryMore;
                    }
                    break;
                case InfringementNumber.Num15:
                    if (infri.InjuryValue.TotalMinutes < 120)
                    {
                        infri.Amount.Min = 300;
                        infri.Amount.Max = 3000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.Less;
                    }
                    else if (infri.InjuryValue.TotalMinutes < 240)
                    {
                        infri.Amount.Min = 500;
                        infri.Amount.Max = 4000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.More;
                    }
                    else if (infri.InjuryValue.TotalMinutes >= 240)
                    {
                        infri.Amount.Min = 700;
                        infri.Amount.Max = 6000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.VeryMore;
                    }
                    break;
                // These numbers are placed straight in the highest class (700 to 6000) with no
                // dependence on the excess. In Portugal the same numbers get the lowest class.
                case InfringementNumber.Num8:
                case InfringementNumber.Num17:
                case InfringementNumber.Num18:
                    infri.Amount.Min = 700;
                    infri.Amount.Max = 6000;
                    infri.TBNumber = "";
                    infri.Infrikind = InfringementKind.VeryMore;
                break;
                case InfringementNumber.Num27:
                    {
                        infri.Amount.Min = 700;
                        infri.Amount.Max = 6000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.VeryMore;
                    }
                break;
            default:
                break;
            }
        }
    }
}
