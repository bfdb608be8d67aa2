/*
 * Works out a Swedish fine for a detected driving or rest-time infringement and writes it into the
 * passed InfringementBaseWithFines object. AddSwedishFines first resets the kind to Tacho, both
 * amount bounds to zero and the code TBNumber to empty. It then switches on infri.Number and walks
 * a ladder of thresholds over Overtime, or for some numbers over BigPausTime, Overtime2,
 * Overtime3, Overtime4 or Over. The first threshold met writes equal Min and Max amounts of 1000,
 * 2000 or 4000 and a code, then returns; if none is met, the reset values stand. Several
 * rest-related numbers, and every number without its own case, only switch the kind to Vil and
 * keep a zero amount.
 */
using System;



using GaltaFen.DataContract.Infringements;

namespace TachoPlus.Infringements
{
    public partial class InfringementDefinition
    {
        /// <summary>
        /// Svenska böter fastställda bestämmelse om vilotid.
        /// </summary>
        public static void AddSwedishFines(InfringementBaseWithFines infri)
        {
            // Every output is reset first, so values left from an earlier call on the same object
            // never survive. Any case below that meets no threshold ends with these zero amounts
            // and empty code, and with kind Tacho unless that case set Vil.
            infri.Infrikind = InfringementKind.Tacho;
            // Min and Max are set to the same value on every path in this method, so callers see a
            // single fine rather than a range.
            infri.Amount.Min = 0;
            infri.Amount.Max = 0;
            // An empty TBNumber means no coded band applied. Pass4h30Paus5000 is the only case
            // that writes a nonzero amount together with an empty code.
            infri.TBNumber = "";

           
            // Each case tests its thresholds from the most severe band down and returns on the
            // first match, so the order of the ifs decides the band; swapping them would let a
            // milder band catch values meant for a harsher one. Cases that reach break keep the
            // reset values.
            switch (infri.Number)
            {
                // Whether Overtime is above 60 hours, above 56 or neither, this case ends with
                // kind Vil, zero amounts and an empty code. The branches differ only in returning
                // early.
                case InfringementNumber.Vila1ggr4:
                    {
                        //2 Minst en gång var fjärde dygn, högst 56timmar
                        infri.Infrikind = InfringementKind.Vil;

                        if (infri.Overtime.TotalHours > 60)
                        {
                            infri.Amount.Min = 0;
                            infri.Amount.Max = 0;
                            infri.TBNumber = "";
                            return;
                        }
                        if (infri.Overtime.TotalHours > 56)
                        {
                            infri.Amount.Min = 0;
                            infri.Amount.Max = 0;
                            infri.TBNumber = "";
                            return;
                        }
                        
                    }
                    break;
                // Same shape as the case above, with bands at 65 and 70 hours; every path leaves
                // kind Vil and no fine.
                case InfringementNumber.Vila2Ggr3:
                    {
                        infri.Infrikind = InfringementKind.Vil;
                        if (infri.Overtime.TotalHours > 70)
                        {
                            infri.Amount.Min = 0;
                            infri.Amount.Max = 0;
                            infri.TBNumber = "";
                            return;
                        }
                        if (infri.Overtime.TotalHours > 65)
                        {
                            infri.Amount.Min = 0;
                            infri.Amount.Max = 0;
                            infri.TBNumber = "";
                            return;
                        }
                        
                    }
                    break;
                // Both numbers share one ladder. Overtime2 of exactly 30 minutes picks the 10 and
                // 20 minute bands, and any other value picks the 20 and 30 minute bands. The
                // equality is tested on the double from TotalMinutes, so 29.99 minutes takes the
                // else side. Every branch writes zero amounts, so the result is kind Vil with no
                // fine.
                case InfringementNumber.Vila3grPass:
                case InfringementNumber.Vila4grPass:
                    {
                        infri.Infrikind = InfringementKind.Vil;
                        if (infri.Overtime2.TotalMinutes == 30)
                        {
                            if (infri.Overtime.TotalMinutes < 10)
                            {
                                infri.Amount.Min = 0;
                                infri.Amount.Max = 0;
                                infri.TBNumber = "";
                                return;
                            }
                            if (infri.Overtime.TotalMinutes <= 20)
                            {
                                infri.Amount.Min = 0;
                                infri.Amount.Max =  0;
                                infri.TBNumber = "";
                                return;
                            }
                        }
                        else
                        {
                            if (infri.Overtime.TotalMinutes < 20)
                            {
                                infri.Amount.Min = 0;
                                infri.Amount.Max =  0;
                                infri.TBNumber = "";
                                return;
                            }
                            if (infri.Overtime.TotalMinutes <= 30)
                            {
                                infri.Amount.Min = 0;
                                infri.Amount.Max = 0;
                                infri.TBNumber = "";
                                return;
                            }
                        }
                    }
                    break;
                // Overtime4 at or under 9 hours picks bands at 10 and 20 on Over, and a longer
                // Overtime4 picks 20 and 30. As in the case above, every path ends with kind Vil
                // and no fine.
                case InfringementNumber.VilaUtanKuserUnder36h:
                    {
                        infri.Infrikind = InfringementKind.Vil;
                        if (infri.Overtime4.TotalHours <= 9)
                        {
                            if (infri.Over < 10)
                            {
                                infri.Amount.Min = 0;
                                infri.Amount.Max = 0;
                                infri.TBNumber = "";
                                return;
                            }
                            if (infri.Over <= 20)
                            {
                                infri.Amount.Min = 0;
                                infri.Amount.Max =  0;
                                infri.TBNumber = "";
                                return;
                            }
                        }
                        else
                        {
                            if (infri.Over < 20)
                            {
                                infri.Amount.Min = 0;
                                infri.Amount.Max =  0;
                                infri.TBNumber = "";
                                return;
                            }
                            if (infri.Over <= 30)
                            {
                                infri.Amount.Min = 0;
                                infri.Amount.Max = 0;
                                infri.TBNumber = "";
                                return;
                            }
                        }

                       
                    }
                    break;
                // Unlike the cases above, the kind changes to Vil only when Overtime exceeds 11
                // hours. At 11 hours or less, break keeps kind Tacho from the reset. Example: 12 h
                // takes the second branch and 14 h the first, both with no fine.
                case InfringementNumber.VilaKortVecka:
                    {
                        //36 > 13h
                        //36 > 11h

                        if (infri.Overtime.TotalHours > 13)
                        {
                            infri.Infrikind = InfringementKind.Vil;
                            infri.Amount.Min = 0;
                            infri.Amount.Max = 0;
                            infri.TBNumber = ""; 
                            return;
                        }
                        if (infri.Overtime.TotalHours > 11)
                        {
                            infri.Infrikind = InfringementKind.Vil;
                            infri.Amount.Min = 0;
                            infri.Amount.Max = 0;
                            infri.TBNumber = "";
                            return;
                        }
                  }
                    break;
                // Three numbers share one ladder of 1000, 2000 and 4000. Over equal to 9 selects
                // fixed limits of 9, 10 and 11 hours with codes B1 to B3. Any other Over selects
                // limits of 10, 11 and 12 hours with codes B4 to B6, raised by how far Over
                // exceeds 10.
                case InfringementNumber.EfterHalterVattenPaus:
                case InfringementNumber.EfterHalterVattenPausTempo:
                case InfringementNumber.Ej4p30m9gr:
                    {
                        if (infri.Over == 9)
                        {
                            // Example: Over 9 and an Overtime of 10.5 h fails the 11 h test and
                            // passes the 10 h one, giving 2000 with code B2. Exactly 9 h or less
                            // gives no fine, because every test is strictly greater-than.
                            if (infri.Overtime.TotalHours > 11)
                            {
                                infri.Amount.Min = 4000;
                                infri.Amount.Max = 4000;
                                infri.TBNumber = "B3"; 
                                return;
                            }
                            if (infri.Overtime.TotalHours > 10)
                            {
                                infri.Amount.Min = 2000;
                                infri.Amount.Max = 2000;
                                infri.TBNumber = "B2";
                                return;
                            }
                            if (infri.Overtime.TotalHours > 9)
                            {
                                infri.Amount.Min = 1000;
                                infri.Amount.Max = 1000;
                                infri.TBNumber = "B1"; 
                                return;
                            }

                        }
                        else
                        {
                            // over is the shift added to every limit in this branch: zero when
                            // Over is 10 or less, otherwise Over minus 10. Example: Over 12 gives
                            // a shift of 2, so the limits become 12, 13 and 14 hours. An Overtime
                            // of 13.5 h fails 14, passes 13 and gets 2000 with code B5.
                            int over = 0;
                            if (infri.Over > 10)
                            {
                                over = (int)infri.Over - 10;
                            }

                            // The highest shifted limit is tested first, so a large Overtime lands
                            // in the 4000 band and not the 1000 one.
                            if (infri.Overtime.TotalHours > (12 + over))
                            {
                                infri.Amount.Min = 4000;
                                infri.Amount.Max = 4000;
                                infri.TBNumber = "B6"; 
                                return;
                            }
                            if (infri.Overtime.TotalHours > (11 + over))
                            {
                                infri.Amount.Min = 2000;
                                infri.Amount.Max = 2000;
                                infri.TBNumber = "B5"; 
                                return;
                            }
                            if (infri.Overtime.TotalHours > (10 + over))
                            {
                                infri.Amount.Min = 1000;
                                infri.Amount.Max = 1000;
                                infri.TBNumber = "B4"; 
                                return;
                            }

                        }
                    }
                    break;
                // Limits of 56, 60 and 70 hours give B7, B8 and B9, and 56 hours or less keeps the
                // reset zero fine. Example: 65 h fails 70, passes 60 and gets 2000 with B8.
                case InfringementNumber.BerattaUtanAvbrot70:
                    {
                        //69	 Mer än 70 timmars arbetstid utan uppehåll/vilopaus
                        //70	Mer än 60 timmars arbetstid utan uppehåll/vilopaus
                        //71	Mer än 56 timmars arbetstid utan uppehåll/vilopaus

                        if (infri.Overtime.TotalHours > 70)
                        {
                            infri.Amount.Min = 4000;
                            infri.Amount.Max = 4000;
                            infri.TBNumber = "B9"; 
                            return;
                        }
                        if (infri.Overtime.TotalHours > 60)
                        {
                            infri.Amount.Min = 2000;
                            infri.Amount.Max = 2000;
                            infri.TBNumber = "B8"; 
                            return;
                        }
                        if (infri.Overtime.TotalHours > 56)
                        {
                            infri.Amount.Min = 1000;
                            infri.Amount.Max = 1000;
                            infri.TBNumber = "B7"; 
                            return;
                        }

                    }
                    break;
                // Same ladder shape at 90, 100 and 112.5 hours with codes B10 to B12. The
                // fractional limit works because TotalHours is a double: 112.6 h reaches 4000 with
                // B12, while exactly 112.5 h stays at 2000 with B11.
                case InfringementNumber.BerattatUtanAvbrot112:
                    {
                        //52	Mer än 112,5 timmars arbetstid utan uppehåll/vilopaus
                        //53	Mer än 100 timmars arbetstid utan uppehåll/vilopaus
                        //54	Mer än 90 timmars arbetstid utan uppehåll/vilopaus

                        if (infri.Overtime.TotalHours > 112.5)
                        {
                            infri.Amount.Min = 4000;
                            infri.Amount.Max = 4000;
                            infri.TBNumber = "B12"; 
                            return;
                        }
                        if (infri.Overtime.TotalHours > 100)
                        {
                            infri.Amount.Min = 2000;
                            infri.Amount.Max = 2000;
                            infri.TBNumber = "B11"; 
                            return;
                        }
                        if (infri.Overtime.TotalHours > 90)
                        {
                            infri.Amount.Min = 1000;
                            infri.Amount.Max = 1000;
                            infri.TBNumber = "B10"; 
                            return;
                        }

                    }
                    break;
                // This case measures BigPausTime instead of Overtime, with limits of 4.5, 5 and 6
                // hours mapped to C1, C2 and C3. The next case uses the same limits and codes on
                // Overtime, so the two numbers give the same fine for the same hours.
                case InfringementNumber.Paus5oChssSammaVV:
                    {
                        if (infri.BigPausTime.TotalHours > 6)
                        {
                            infri.Amount.Min = 4000;
                            infri.Amount.Max = 4000;
                            infri.TBNumber = "C3";
                            return;
                        }
                        if (infri.BigPausTime.TotalHours > 5)
                        {
                            infri.Amount.Min = 2000;
                            infri.Amount.Max = 2000;
                            infri.TBNumber = "C2";
                            return;
                        }
                        if (infri.BigPausTime.TotalHours > 4.5)
                        {
                            infri.Amount.Min = 1000;
                            infri.Amount.Max = 1000;
                            infri.TBNumber = "C1";
                            return;
                        }

                    }
                    break;
                // Example: an Overtime of 4 h 45 min is 4.75 hours. It fails the 6 and 5 hour
                // tests and passes 4.5, giving 1000 with code C1.
                case InfringementNumber.Paus5oChssSammaH:
                    {
                        //30	Paus längre än 6 timmar utan uppehåll/vilopaus
                        //31	Paus längre än 5 timmar utan uppehåll/vilopaus
                        //32	Paus längre än 4 timmar och 30 minuter utan uppehåll/vilopaus

                        if (infri.Overtime.TotalHours > 6)
                        {
                            infri.Amount.Min = 4000;
                            infri.Amount.Max = 4000;
                            infri.TBNumber = "C3"; 
                            return;
                        }
                        if (infri.Overtime.TotalHours > 5)
                        {
                            infri.Amount.Min = 2000;
                            infri.Amount.Max = 2000;
                            infri.TBNumber = "C2"; 
                            return;
                        }
                        if (infri.Overtime.TotalHours > 4.5)
                        {
                            infri.Amount.Min = 1000;
                            infri.Amount.Max = 1000;
                            infri.TBNumber = "C1";
                            return;
                        }
                    }break;
                // Here a shorter time is worse, so the tests are less-than and run from the lowest
                // limit up; 8.5 must be tested before 10 and 11. Example: 9 h is not under 8.5 but
                // is under 10, giving 2000 with D2. 11 h or more gets no fine.
                case InfringementNumber.Overstig10hMellanhalterns33:
                    {
                        if (infri.Overtime.TotalHours < 8.5)
                        {
                            infri.Amount.Min = 4000;
                            infri.Amount.Max = 4000;
                            infri.TBNumber = "D3"; 
                            return;
                        }
                        if (infri.Overtime.TotalHours < 10)
                        {
                            infri.Amount.Min = 2000;
                            infri.Amount.Max = 2000;
                            infri.TBNumber = "D2"; 
                            return;
                        }
                        if (infri.Overtime.TotalHours <  11)
                        {
                            infri.Amount.Min = 1000;
                            infri.Amount.Max = 1000;
                            infri.TBNumber = "D1"; 
                            return;
                        }

                    }
                    break;
                // Same rising less-than ladder at 7, 8 and 9 hours. The codes hold two numbers
                // joined by a slash, D4/7 to D6/9, and are stored as written. The case below uses
                // the same limits with codes D10 to D12.
                case InfringementNumber.Overstig9hMellanhalterns33:
                    {
                        if (infri.Overtime.TotalHours < 7)
                        {
                            infri.Amount.Min = 4000;
                            infri.Amount.Max = 4000;
                            infri.TBNumber = "D6/9"; 
                            return;
                        }
                        if (infri.Overtime.TotalHours < 8)
                        {
                            infri.Amount.Min = 2000;
                            infri.Amount.Max = 2000;
                            infri.TBNumber = "D5/8"; 
                            return;
                        }
                        if (infri.Overtime.TotalHours < 9)
                        {
                            infri.Amount.Min = 1000;
                            infri.Amount.Max = 1000;
                            infri.TBNumber = "D4/7"; 
                            return;
                        }

                    }
                    break;
                // Example: 7.5 h is not under 7 but is under 8, giving 2000 with D11. 9 h or more
                // passes no test and keeps the zero fine.
                case InfringementNumber.Overstig7Mellanhalterns33:
                    {
                        if (infri.Overtime.TotalHours < 7)
                        {
                            infri.Amount.Min = 4000;
                            infri.Amount.Max = 4000;
                            infri.TBNumber = "D12"; 
                            return;
                        }
                        if (infri.Overtime.TotalHours <  8)
                        {
                            infri.Amount.Min = 2000;
                            infri.Amount.Max = 2000;
                            infri.TBNumber = "D11"; 
                            return;
                        }
                        if (infri.Overtime.TotalHours < 9)
                        {
                            infri.Amount.Min = 1000;
                            infri.Amount.Max = 1000;
                            infri.TBNumber = "D10"; 
                            return;
                        }

                    }
                    break;
                // Three numbers share this case. A positive Overtime3 selects limits of 36, 42 and
                // 45 hours with codes D16 to D18. A zero or negative Overtime3 selects 20, 22 and
                // 24 hours with D13 to D15. In both ladders, less Overtime means a higher fine.
                case InfringementNumber.Overstig6015hMellanhalterna:
                case InfringementNumber.I30_Weekly_rest_insufficient:
                case InfringementNumber.I14_Week_rest_insufficient:
                    {
                        if (infri.Overtime3 > TimeSpan.Zero)
                        {
                            // Example: with a positive Overtime3, an Overtime of 40 h is not under
                            // 36 but is under 42, giving 2000 with D17. 45 h or more gives no
                            // fine.
                            if (infri.Overtime.TotalHours < 36)
                            {
                                infri.Amount.Min = 4000;
                                infri.Amount.Max = 4000;
                                infri.TBNumber = "D18"; 
                                return;
                            }
                            if (infri.Overtime.TotalHours < 42)
                            {
                                infri.Amount.Min = 2000;
                                infri.Amount.Max = 2000;
                                infri.TBNumber = "D17"; 
                                return;
                            }
                            if (infri.Overtime.TotalHours < 45)
                            {
                                infri.Amount.Min = 1000;
                                infri.Amount.Max = 1000;
                                infri.TBNumber = "D16"; 
                                return;
                            }
                        }
                        else
                        {
                            // Example: with Overtime3 at zero, an Overtime of 21 h is not under 20
                            // but is under 22, giving 2000 with D14.
                            if (infri.Overtime.TotalHours < 20)
                            {
                                infri.Amount.Min = 4000;
                                infri.Amount.Max = 4000;
                                infri.TBNumber = "D15"; 
                                return;
                            }
                            if (infri.Overtime.TotalHours < 22)
                            {
                                infri.Amount.Min = 2000;
                                infri.Amount.Max = 2000;
                                infri.TBNumber = "D14"; 
                                return;
                            }
                            if (infri.Overtime.TotalHours < 24)
                            {
                                infri.Amount.Min = 1000;
                                infri.Amount.Max = 1000;
                                infri.TBNumber = "D13"; 
                                return;
                            }
                        }

                    }
                    break;
                // Greater-than ladder at 288, 291 and 300 hours with codes D22 to D24, tested from
                // 300 down. Example: 295 h fails 300, passes 291 and gets 2000 with D23.
                case InfringementNumber.Vila24Med9hVä:
                    {
                        //67	Vilar längre än 300 timmar
                        //68	Vilar längre än 291 timmmar
                        //69	Vilar längre än 288 timmar

                        if (infri.Overtime.TotalHours > 300)
                        {
                            infri.Amount.Min = 4000;
                            infri.Amount.Max = 4000;
                            infri.TBNumber = "D24";
                            return;
                        }
                        if (infri.Overtime.TotalHours > 291)
                        {
                            infri.Amount.Min = 2000;
                            infri.Amount.Max = 2000;
                            infri.TBNumber = "D23";
                            return;
                        }
                        if (infri.Overtime.TotalHours > 288)
                        {
                            infri.Amount.Min = 1000;
                            infri.Amount.Max = 1000;
                            infri.TBNumber = "D22";
                            return;
                        }
                    }
                    break;
                // Same shape at 144, 147 and 156 hours with codes D19 to D21. Example: 150 h fails
                // 156, passes 147 and gets 2000 with D20.
                case InfringementNumber.Vila9dagMed24h1iVecka:
                    {
                        if (infri.Overtime.TotalHours > 156)
                        {
                            infri.Amount.Min = 4000;
                            infri.Amount.Max = 4000;
                            infri.TBNumber = "D21";
                            return;
                        }
                        if (infri.Overtime.TotalHours > 147)
                        {
                            infri.Amount.Min = 2000;
                            infri.Amount.Max = 2000;
                            infri.TBNumber = "D20";
                            return;
                        }
                        if (infri.Overtime.TotalHours > 144)
                        {
                            infri.Amount.Min = 1000;
                            infri.Amount.Max = 1000;
                            infri.TBNumber = "D19";
                            return;
                        }
                    }
                    break;
                // Less-than ladder with two bands and no code. Under 65 hours gives 2000, from 65
                // to just under 67 gives 1000, and 67 hours or more keeps the reset zero fine.
                case InfringementNumber.Pass4h30Paus5000:
                    {
                        if (infri.Overtime.TotalHours < 65)
                        {
                            infri.Amount.Min = 2000;
                            infri.Amount.Max = 2000;
                            infri.TBNumber = "";
                            return;
                        }
                        if (infri.Overtime.TotalHours < 67)
                        {
                            infri.Amount.Min = 1000;
                            infri.Amount.Max = 1000;
                            infri.TBNumber = "";
                            return;
                        }
                    }break;
                // The kind becomes Vil whatever Overtime holds. The 4.5 and 3 hour branches, like
                // the path through break, leave zero amounts and an empty code.
                case InfringementNumber.PausMindreAn45MinBilersOv3:
                    {
                        infri.Infrikind = InfringementKind.Vil;
                        if (infri.Overtime.TotalHours > 4.5)
                        {
                            infri.Amount.Min =  0;
                            infri.Amount.Max =  0;
                            infri.TBNumber = "";
                            return;
                        }
                        if (infri.Overtime.TotalHours > 3)
                        {
                            infri.Amount.Min = 0;
                            infri.Amount.Max = 0;
                            infri.TBNumber = "";
                            return;
                        }
                        
                    }break;
                // These two numbers ignore every time value and always give 1000 with code I9. The
                // return ends the case, so the switch needs no break here.
                case InfringementNumber.Kartid6dagarMindre1h:
                case InfringementNumber.Kartid6dagarMer1h:
                    {
                        infri.Amount.Min = 1000;
                        infri.Amount.Max = 1000;
                        infri.TBNumber = "I9";
                        return;
                    }
                // Both numbers get a fixed 4000 with code I10, independent of any measured time.
                case InfringementNumber.KartidMinArbOchVecoMin48Timmar:
                case InfringementNumber.KartidMinArbOchVecoMin48TimmarMer1:
                    {
                        infri.Amount.Min = 4000;
                        infri.Amount.Max = 4000;
                        infri.TBNumber = "I10";
                        return;
                    }
                // Any number without its own case is marked Vil and keeps the zero amounts and
                // empty code set at the top.
                default:
                    {
                        infri.Infrikind = InfringementKind.Vil;
                        return;
                    }                  
            }
        }
    }
}
