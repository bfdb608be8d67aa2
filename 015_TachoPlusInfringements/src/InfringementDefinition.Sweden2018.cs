/*
 * Computes a penalty fee and a fine code for one infringement record and writes both back into it,
 * together with its kind. A single static method first resets the record's result fields, then
 * switches on the infringement number. Each case compares one measured value on the record against
 * a ladder of thresholds: mostly Overtime, but also Overtime2, Overtime3, Overtime4, Over or
 * BigPausTime. The top band of most ladders adds a stepped surcharge, counted by a do-while loop
 * on a local copy of the hours, so the record's times are only read. Nothing is kept between
 * calls, and the caller's object carries all input and output.
 */
using System;
using GaltaFen.DataContract.Infringements;
using GaltaFen.DataContract;
using Tplus.Entities;

namespace TachoPlus.Infringements
{
    public partial class InfringementDefinition
    {
        #region 2018

        /// <summary>
        /// Sets the Swedish 2018 penalty fee and fine code on infri from its infringement number
        /// and measured values. Amount.Min and Amount.Max always get the same value, and a value
        /// below the lowest band leaves the fee at 0 with an empty TBNumber.
        /// </summary>
        public static void AddSwedishFines2018(InfringementBaseWithFines infri)
        {
            // Straffavgift is the default kind; the EU regulation cases below and the default
            // branch overwrite it, and those leave the fee at 0.
            infri.Infrikind = InfringementKind.Straffavgift;
            // Many cases set nothing when the value falls below their lowest band, for example r5
            // at 11 hours or more or s32 at 56 hours or less. Without this reset, such a record
            // would keep whatever fee and code it held before the call.
            infri.Amount.Min = 0;
            infri.Amount.Max = 0;
            infri.TBNumber = "";
            // extra collects the stepped surcharge on top of the base fee in the open-ended top
            // bands; it starts at 0 on every call.
            float extra = 0;
            // z holds the measured hours as a double while a surcharge loop steps it toward the
            // band limit. Each case ends in break and each ladder is an if/else chain, so at most
            // one loop runs per call and extra is added to the base fee only once.
            double z;
            // Among the ladders that charge a fee, those where a larger value costs more test with
            // >, so a value exactly on a limit falls to the cheaper band below. The r5, r6, s12,
            // r14, r30, s37 and s26 ladders, where a smaller value costs more, test with <, and
            // there too a value on a limit lands in the cheaper band.
            switch (infri.Number)
            {
                #region daily and weekly rest
                case InfringementNumber.r34:
                    // The kind is set before the thresholds are tested, so r34 ends as
                    // EG_Förordningen even when Overtime is 56 hours or less and no branch
                    // matches.
                    infri.Infrikind = InfringementKind.EG_Förordningen;
                    // Every branch in this case and in r13, r22/r23, r16 and s61 writes 0 and an
                    // empty code, so the thresholds only split the cases without changing the
                    // result.
                    if (infri.Overtime.TotalHours > 60)
                    {
                        infri.Amount.Min = 0;
                        infri.Amount.Max = 0;
                        infri.TBNumber = "";
                    }
                    else if (infri.Overtime.TotalHours > 56)
                    {
                        infri.Amount.Min = 0;
                        infri.Amount.Max = 0;
                        infri.TBNumber = "";
                    }
                    break;
                case InfringementNumber.r13:
                    infri.Infrikind = InfringementKind.EG_Förordningen;
                    // Same shape as r34, with limits 65 and 70 hours; 65 hours or less matches
                    // neither branch and the reset values stand.
                    if (infri.Overtime.TotalHours > 70)
                    {
                        infri.Amount.Min = 0;
                        infri.Amount.Max = 0;
                        infri.TBNumber = "";
                    }
                    else if (infri.Overtime.TotalHours > 65)
                    {
                        infri.Amount.Min = 0;
                        infri.Amount.Max = 0;
                        infri.TBNumber = "";
                    }
                    break;
                case InfringementNumber.r22:
                case InfringementNumber.r23:
                    infri.Infrikind = InfringementKind.EG_Förordningen;
                    // The limit split depends on whether Overtime2 is exactly 30 minutes; any
                    // other value, including zero, takes the else branch with the wider 20/30
                    // minute thresholds.
                    if (infri.Overtime2.TotalMinutes == 30)
                    {
                        // Comparing the double TotalMinutes with == matches a span of exactly 30
                        // minutes, which yields 30.0. A span of 30 minutes and 1 second yields
                        // about 30.02 and goes to the else branch.
                        if (infri.Overtime.TotalMinutes < 10)
                        {
                            infri.Amount.Min = 0;
                            infri.Amount.Max = 0;
                            infri.TBNumber = "";
                        }
                        else if (infri.Overtime.TotalMinutes <= 20)
                        {
                            infri.Amount.Min = 0;
                            infri.Amount.Max = 0;
                            infri.TBNumber = "";
                        }
                    }
                    else
                    {
                        // The first test is strict and the second inclusive, so exactly 20 minutes
                        // reaches the second check and anything above 30 minutes matches neither.
                        if (infri.Overtime.TotalMinutes < 20)
                        {
                            infri.Amount.Min = 0;
                            infri.Amount.Max = 0;
                            infri.TBNumber = "";
                        }
                        else if (infri.Overtime.TotalMinutes <= 30)
                        {
                            infri.Amount.Min = 0;
                            infri.Amount.Max = 0;
                            infri.TBNumber = "";
                        }
                    }
                    break;
                case InfringementNumber.r16:
                    infri.Infrikind = InfringementKind.EG_Förordningen;
                    // Overtime4 up to 9 hours uses the lower Over thresholds 10 and 20; above that
                    // the thresholds are 20 and 30.
                    if (infri.Overtime4.TotalHours <= 9)
                    {
                        // Overtime4 of exactly 9 hours stays in this branch because the outer test
                        // uses <=. In both branches the upper check is inclusive, so Over equal to
                        // 20 here, or 30 below, still matches the second test.
                        if (infri.Over < 10)
                        {
                            infri.Amount.Min = 0;
                            infri.Amount.Max = 0;
                            infri.TBNumber = "";
                        }
                        else if (infri.Over <= 20)
                        {
                            infri.Amount.Min = 0;
                            infri.Amount.Max = 0;
                            infri.TBNumber = "";
                        }
                    }
                    else
                    {
                        if (infri.Over < 20)
                        {
                            infri.Amount.Min = 0;
                            infri.Amount.Max = 0;
                            infri.TBNumber = "";
                        }
                        else if (infri.Over <= 30)
                        {
                            infri.Amount.Min = 0;
                            infri.Amount.Max = 0;
                            infri.TBNumber = "";
                        }
                    }
                    break;
                case InfringementNumber.s61:
                    // Unlike r34 and the others, the kind here is switched to EG_Förordningen only
                    // when Overtime is over 11 hours; at 11 hours or less it stays Straffavgift
                    // with fee 0.
                    if (infri.Overtime.TotalHours > 13)
                    {
                        infri.Infrikind = InfringementKind.EG_Förordningen;
                        infri.Amount.Min = 0;
                        infri.Amount.Max = 0;
                        infri.TBNumber = "";
                    }
                    else if (infri.Overtime.TotalHours > 11)
                    {
                        infri.Infrikind = InfringementKind.EG_Förordningen;
                        infri.Amount.Min = 0;
                        infri.Amount.Max = 0;
                        infri.TBNumber = "";
                    }
                    break;
                #endregion
                #region bijzondere dag 9-19-21 - extraordinary day
                // All three numbers share these ladders; only Over and Overtime decide the band.
                case InfringementNumber.r2:
                case InfringementNumber.r3:
                case InfringementNumber.s45:
                    // Over equal to 9 takes the fixed B1-B4 bands; any other Over takes B5-B8 with
                    // limits shifted by q.
                    if (infri.Over == 9)
                    {
                        // In this fixed ladder every test uses >, so 10.0 hours gives B1 with 500.
                        // At 9 hours or less no test matches and the fee stays 0.
                        if (infri.Overtime.TotalHours > 14.5)
                        {
                            // The do-while adds 1000 for each started hour above 14.5. Example:
                            // 16.2 hours gives 16.2, 15.2 (both above 14.5), then 14.2 stops, so
                            // extra = 2000 and the fee is 10000.
                            z = infri.Overtime.TotalHours;
                            // The do-while runs once before it tests, so any value entering this
                            // branch gets at least 1000. For example, 14.6 hours passes once and
                            // ends at 13.6, giving 9000 against the flat 8000 of the band below.
                            do
                            {
                                extra = extra + 1000;
                                z = z - 1;
                            } while (z > 14.5);
                            // Min and Max both take base plus extra, so in the open top bands the
                            // amount grows with the hours, while every flat band is a fixed
                            // figure.
                            infri.Amount.Min = 8000 + extra;
                            infri.Amount.Max = 8000 + extra;
                            infri.TBNumber = "B4";
                        }
                        else if (infri.Overtime.TotalHours > 13.5)
                        {
                            // The flat B4 band covers over 13.5 up to 14.5 hours; 14.5 exactly
                            // stays here at 8000 because the branch above needs more than 14.5.
                            infri.Amount.Min = 8000;
                            infri.Amount.Max = 8000;
                            infri.TBNumber = "B4";
                        }
                        else if (infri.Overtime.TotalHours > 12)
                        {
                            // Adds 500 per started hour above 12; 13.4 hours runs twice (13.4,
                            // 12.4), so extra = 1000 and the fee is 5000. Any value over 13.5 was
                            // already taken by the branches above.
                            z = infri.Overtime.TotalHours;
                            do
                            {
                                extra = extra + 500;
                                z = z - 1;
                            } while (z > 12);
                            // The loop runs once per started hour above 12, so 12.5 hours gives
                            // one pass and 4500, while the flat B3 band just below stays at 4000.
                            infri.Amount.Min = 4000 + extra;
                            infri.Amount.Max = 4000 + extra;
                            infri.TBNumber = "B3";
                        }
                        else if (infri.Overtime.TotalHours > 11)
                        {
                            // Flat B3 covers over 11 up to 12 hours, so 12.0 exactly lands here
                            // rather than in the surcharge branch.
                            infri.Amount.Min = 4000;
                            infri.Amount.Max = 4000;
                            infri.TBNumber = "B3";
                        }
                        else if (infri.Overtime.TotalHours > 10)
                        {
                            infri.Amount.Min = 1000;
                            infri.Amount.Max = 1000;
                            infri.TBNumber = "B2";
                        }
                        else if (infri.Overtime.TotalHours > 9)
                        {
                            infri.Amount.Min = 500;
                            infri.Amount.Max = 500;
                            infri.TBNumber = "B1";
                        }
                    }
                    else
                    {
                        // q raises every limit by the hours Over goes past 10; Over of 10 or less
                        // keeps q at 0. The cast drops any fraction of Over.
                        int q = 0;
                        if (infri.Over > 10)
                        {
                            // Example: Over 12 gives q = 2, so the B8 surcharge starts above 18
                            // hours.
                            q = (int)infri.Over - 10;
                        }
                        // With q = 2, 18.5 hours passes once, leaving z at 17.5, so extra = 1000
                        // and the fee is 9000 under B8.
                        if (infri.Overtime.TotalHours > 16 + q)
                        {
                            // Adds 1000 per started hour above 16 + q; with q = 0, 17.5 hours
                            // loops twice (17.5, 16.5), so the fee is 10000.
                            z = infri.Overtime.TotalHours;
                            do
                            {
                                extra = extra + 1000;
                                z = z - 1;
                            } while (z > 16 + q);
                            infri.Amount.Min = 8000 + extra;
                            infri.Amount.Max = 8000 + extra;
                            infri.TBNumber = "B8";
                        }
                        else if (infri.Overtime.TotalHours > 15 + q)
                        {
                            // The flat B8 band spans over 15 + q up to 16 + q hours; with q = 0
                            // that is over 15 up to 16 hours at 8000.
                            infri.Amount.Min = 8000;
                            infri.Amount.Max = 8000;
                            infri.TBNumber = "B8";
                        }
                        else if (infri.Overtime.TotalHours > 13 + q)
                        {
                            // Adds 500 per started hour above 13 + q. With q = 0, 14.2 hours
                            // passes at 14.2 and 13.2, so extra = 1000 and the fee is 5000.
                            // Exactly 15 hours also gives 5000, since the B8 branch needs more
                            // than 15.
                            z = infri.Overtime.TotalHours;
                            do
                            {
                                extra = extra + 500;
                                z = z - 1;
                            } while (z > 13 + q);
                            infri.Amount.Min = 4000 + extra;
                            infri.Amount.Max = 4000 + extra;
                            infri.TBNumber = "B7";
                        }
                        else if (infri.Overtime.TotalHours > 12 + q)
                        {
                            // Flat B7 covers over 12 + q up to 13 + q hours.
                            infri.Amount.Min = 4000;
                            infri.Amount.Max = 4000;
                            infri.TBNumber = "B7";
                        }
                        else if (infri.Overtime.TotalHours > 11 + q)
                        {
                            infri.Amount.Min = 1000;
                            infri.Amount.Max = 1000;
                            infri.TBNumber = "B6";
                        }
                        else if (infri.Overtime.TotalHours > 10 + q)
                        {
                            // B6 and B5 each take one hour below the B7 range. At 10 + q hours or
                            // less no band matches, so with q = 0 exactly 10 hours leaves the fee
                            // at 0.
                            infri.Amount.Min = 500;
                            infri.Amount.Max = 500;
                            infri.TBNumber = "B5";
                        }
                    }
                    break;
                #endregion
                #region B9-12
                case InfringementNumber.s32:
                    // Adds 1000 per started 4-hour step above 74; 80 hours loops twice (80, 76),
                    // so the fee is 10000.
                    if (infri.Overtime.TotalHours > 74)
                    {
                        // The loop counts started 4-hour steps. 78 hours passes once and ends
                        // exactly on 74, which stops the loop, giving 9000; 78.5 hours passes
                        // twice for 10000.
                        z = infri.Overtime.TotalHours;
                        do
                        {
                            extra = extra + 1000;
                            z = z - 4;
                        } while (z > 74);
                        infri.Amount.Min = 8000 + extra;
                        infri.Amount.Max = 8000 + extra;
                        infri.TBNumber = "B12";
                    }
                    else if (infri.Overtime.TotalHours > 70)
                    {
                        // Over 70 up to 74 hours is the flat B12 band; 74 exactly stays here
                        // because the surcharge branch needs more than 74.
                        infri.Amount.Min = 8000;
                        infri.Amount.Max = 8000;
                        infri.TBNumber = "B12";
                    }
                    // B11 65u01-69u59
                    else if (infri.Overtime.TotalHours > 65)
                    {
                        infri.Amount.Min = 4000;
                        infri.Amount.Max = 4000;
                        infri.TBNumber = "B11";
                    }
                    // B10 60u01-64u59
                    else if (infri.Overtime.TotalHours > 60)
                    {
                        infri.Amount.Min = 1000;
                        infri.Amount.Max = 1000;
                        infri.TBNumber = "B10";
                    }
                    // B9 56u01-59u59
                    else if (infri.Overtime.TotalHours > 56)
                    {
                        infri.Amount.Min = 500;
                        infri.Amount.Max = 500;
                        infri.TBNumber = "B9";
                    }
                    break;
                case InfringementNumber.s33:
                    // Adds 1000 per started 10-hour step above 122.5; 140 hours loops twice (140,
                    // 130), so the fee is 10000.
                    if (infri.Overtime.TotalHours > 122.5)
                    {
                        // 132.5 hours passes once and ends exactly on 122.5, so the fee is 9000;
                        // 132.6 hours passes twice for 10000.
                        z = infri.Overtime.TotalHours;
                        do
                        {
                            extra = extra + 1000;
                            z = z - 10;
                        } while (z > 122.5);
                        infri.Amount.Min = 8000 + extra;
                        infri.Amount.Max = 8000 + extra;
                        infri.TBNumber = "B16";
                    }
                    else if (infri.Overtime.TotalHours > 112.5)
                    {
                        // The flat B16 band spans over 112.5 up to 122.5 hours. The ladder then
                        // drops through B15, B14 and B13, and 90 hours or less leaves the fee at
                        // 0.
                        infri.Amount.Min = 8000;
                        infri.Amount.Max = 8000;
                        infri.TBNumber = "B16";
                    }
                    // B15 105u01-111u59
                    else if (infri.Overtime.TotalHours > 105)
                    {
                        infri.Amount.Min = 4000;
                        infri.Amount.Max = 4000;
                        infri.TBNumber = "B15";
                    }
                    // B14 100u01-104u59
                    else if (infri.Overtime.TotalHours > 100)
                    {
                        infri.Amount.Min = 1000;
                        infri.Amount.Max = 1000;
                        infri.TBNumber = "B14";
                    }
                    // B13 90u01-99u59
                    else if (infri.Overtime.TotalHours > 90)
                    {
                        infri.Amount.Min = 500;
                        infri.Amount.Max = 500;
                        infri.TBNumber = "B13";
                    }
                    break;
                #endregion

                #region pauses
                case InfringementNumber.r1:
                case InfringementNumber.r4:

                    // The band is chosen by BigPausTime, and the loop counts from BigPausTime too,
                    // so the surcharge follows BigPausTime.
                    if (infri.BigPausTime.TotalHours > 6.5)
                    {
                        // Adds 500 per started half hour of BigPausTime above 6.5, always at least
                        // once because of the do-while.
                        z = infri.BigPausTime.TotalHours;
                        // 7 hours passes once and stops at 6.5 for 4500; 7.2 hours passes twice,
                        // stopping at 6.2, for 5000.
                        do
                        {
                            extra = extra + 500;
                            z = z - 0.5;
                        } while (z > 6.5);
                        infri.Amount.Min = 4000 + extra;
                        infri.Amount.Max = 4000 + extra;
                        infri.TBNumber = "C3";
                    }
                    else if (infri.BigPausTime.TotalHours > 6)
                    {
                        // BigPausTime over 6 up to 6.5 hours is flat C3; 4.5 hours or less matches
                        // no band and keeps the fee at 0.
                        infri.Amount.Min = 4000;
                        infri.Amount.Max = 4000;
                        infri.TBNumber = "C3";
                    }
                    // C2 05u01-05u59
                    else if (infri.BigPausTime.TotalHours > 5)
                    {
                        infri.Amount.Min = 1000;
                        infri.Amount.Max = 1000;
                        infri.TBNumber = "C2";
                    }
                    // C1 04u31-04u59
                    else if (infri.BigPausTime.TotalHours > 4.5)
                    {
                        infri.Amount.Min = 500;
                        infri.Amount.Max = 500;
                        infri.TBNumber = "C1";
                    }
                    break;
                #endregion

                #region begin en einde dagtijdarbeid
                case InfringementNumber.r5:
                    // For short rest the fee rises as the time falls, so the loop counts upward to
                    // 8. Example: 6.2 hours loops at 6.2 and 7.2, so extra = 1000 and the fee is
                    // 5000.
                    if (infri.Overtime.TotalHours < 8)
                    {
                        // Overtime of zero still ends: 0 through 7 are eight passes, giving extra
                        // 4000 and a fee of 8000.
                        z = infri.Overtime.TotalHours;
                        do
                        {
                            extra = extra + 500;
                            z = z + 1;
                        } while (z < 8);
                        infri.Amount.Min = 4000 + extra;
                        infri.Amount.Max = 4000 + extra;
                        infri.TBNumber = "D3";
                    }
                    else if (infri.Overtime.TotalHours < 8.5)
                    {
                        // Exactly 8 hours fails the strict test below 8 and gets the flat 4000, so
                        // the surcharge applies only below 8 hours.
                        infri.Amount.Min = 4000;
                        infri.Amount.Max = 4000;
                        infri.TBNumber = "D3";
                    }
                    else if (infri.Overtime.TotalHours < 10)
                    {
                        // Each band here is closed at its lower end: 8.5 up to 10 hours is D2 and
                        // 10 up to 11 hours is D1. At 11 hours or more nothing matches and the
                        // reset fee stays.
                        infri.Amount.Min = 1000;
                        infri.Amount.Max = 1000;
                        infri.TBNumber = "D2";
                    }
                    else if (infri.Overtime.TotalHours < 11)
                    {
                        infri.Amount.Min = 500;
                        infri.Amount.Max = 500;
                        infri.TBNumber = "D1";
                    }
                    break;
                case InfringementNumber.r6:
                    //D6-9 06u01-06u59
                    if (infri.Overtime.TotalHours < 6)
                    {
                        // Counts up in 1-hour steps to 6. 5 hours passes once and stops exactly on
                        // 6 for 4500, while 4.5 hours passes at 4.5 and 5.5 for 5000.
                        z = infri.Overtime.TotalHours;
                        do
                        {
                            extra = extra + 500;
                            z = z + 1;
                        } while (z < 6);
                        infri.Amount.Min = 4000 + extra;
                        infri.Amount.Max = 4000 + extra;
                        infri.TBNumber = "D6/9";
                    }
                    else if (infri.Overtime.TotalHours < 7)
                    {
                        // This flat band covers 6 hours up to but not including 7, so exactly 7
                        // hours moves to the 1000 band.
                        infri.Amount.Min = 4000;
                        infri.Amount.Max = 4000;
                        infri.TBNumber = "D6/9";
                    }
                    // D5/8 07u01-07u59
                    else if (infri.Overtime.TotalHours < 8)
                    {
                        infri.Amount.Min = 1000;
                        infri.Amount.Max = 1000;
                        infri.TBNumber = "D5/8";
                    }
                    else if (infri.Overtime.TotalHours < 9)
                    {
                        // 8 up to 9 hours is the lowest band; 9 hours or more leaves the fee at 0.
                        infri.Amount.Min = 500;
                        infri.Amount.Max = 500;
                        infri.TBNumber = "D4/7";
                    }
                    break;
                case InfringementNumber.s12:
                    //D12 06u01-06u59
                    if (infri.Overtime.TotalHours < 6)
                    {
                        // s12 uses the same limits, steps and amounts as r6; only the codes
                        // written differ.
                        z = infri.Overtime.TotalHours;
                        do
                        {
                            extra = extra + 500;
                            z = z + 1;
                        } while (z < 6);
                        infri.Amount.Min = 4000 + extra;
                        infri.Amount.Max = 4000 + extra;
                        infri.TBNumber = "D12";
                    }
                    else if (infri.Overtime.TotalHours < 7)
                    {
                        infri.Amount.Min = 4000;
                        infri.Amount.Max = 4000;
                        infri.TBNumber = "D12";
                    }
                    // D11 07u01-07u59
                    else if (infri.Overtime.TotalHours < 8)
                    {
                        infri.Amount.Min = 1000;
                        infri.Amount.Max = 1000;
                        infri.TBNumber = "D11";
                    }
                    else if (infri.Overtime.TotalHours < 9)
                    {
                        infri.Amount.Min = 500;
                        infri.Amount.Max = 500;
                        infri.TBNumber = "D10";
                    }
                    break;
                case InfringementNumber.r14:
                case InfringementNumber.r30:
                case InfringementNumber.s37:
                    // Any positive Overtime3 selects the D16-D18 bands with 3-hour steps; zero or
                    // negative Overtime3 selects D13-D15 with 2-hour steps.
                    if (infri.Overtime3 > TimeSpan.Zero)
                    {
                        if (infri.Overtime.TotalHours < 33)
                        {
                            // Example: 28 hours loops at 28 and 31, then 34 stops, so extra = 1000
                            // and the fee is 5000.
                            z = infri.Overtime.TotalHours;
                            do
                            {
                                extra = extra + 500;
                                z = z + 3;
                            } while (z < 33);
                            // The pass count is the number of started 3-hour steps below 33. 32
                            // and 30 hours each pass once for 4500, while 29.9 hours passes twice
                            // for 5000.
                            infri.Amount.Min = 4000 + extra;
                            infri.Amount.Max = 4000 + extra;
                            infri.TBNumber = "D18";
                        }
                        else if (infri.Overtime.TotalHours < 36)
                        {
                            // 33 up to 36 hours is flat D18, 36 up to 42 is D17 and 42 up to 45 is
                            // D16; 45 hours or more leaves the fee at 0.
                            infri.Amount.Min = 4000;
                            infri.Amount.Max = 4000;
                            infri.TBNumber = "D18";
                        }
                        else if (infri.Overtime.TotalHours < 42)
                        {
                            infri.Amount.Min = 1000;
                            infri.Amount.Max = 1000;
                            infri.TBNumber = "D17";
                        }
                        else if (infri.Overtime.TotalHours < 45)
                        {
                            infri.Amount.Min = 500;
                            infri.Amount.Max = 500;
                            infri.TBNumber = "D16";
                        }
                    }
                    else
                    {
                        if (infri.Overtime.TotalHours < 18)
                        {
                            // Example: 15 hours loops at 15 and 17, so extra = 1000 and the fee is
                            // 5000.
                            z = infri.Overtime.TotalHours;
                            do
                            {
                                extra = extra + 500;
                                z = z + 2;
                            } while (z < 18);
                            infri.Amount.Min = 4000 + extra;
                            infri.Amount.Max = 4000 + extra;
                            infri.TBNumber = "D15";
                        }
                        else if (infri.Overtime.TotalHours < 20)
                        {
                            // 18 up to 20 hours is flat D15, then D14 and D13 take two hours each;
                            // 24 hours or more leaves the fee at 0.
                            infri.Amount.Min = 4000;
                            infri.Amount.Max = 4000;
                            infri.TBNumber = "D15";
                        }
                        else if (infri.Overtime.TotalHours < 22)
                        {
                            infri.Amount.Min = 1000;
                            infri.Amount.Max = 1000;
                            infri.TBNumber = "D14";
                        }
                        else if (infri.Overtime.TotalHours < 24)
                        {
                            infri.Amount.Min = 500;
                            infri.Amount.Max = 500;
                            infri.TBNumber = "D13";
                        }
                    }
                    break;
                case InfringementNumber.s25:
                    // Adds 500 per started 3-hour step above 303; 310 hours loops at 310, 307 and
                    // 304, so the fee is 5500.
                    if (infri.Overtime.TotalHours > 303)
                    {
                        // 306 hours passes once and ends exactly on 303, which stops the loop, so
                        // the fee is 4500.
                        z = infri.Overtime.TotalHours;
                        do
                        {
                            extra = extra + 500;
                            z = z - 3;
                        } while (z > 303);
                        infri.Amount.Min = 4000 + extra;
                        infri.Amount.Max = 4000 + extra;
                        infri.TBNumber = "E3";
                    }
                    else if (infri.Overtime.TotalHours > 300)
                    {
                        // Over 300 up to 303 hours is flat E3, over 291 up to 300 is E2 and over
                        // 288 up to 291 is E1. Each upper limit is included, and 288 hours or less
                        // leaves the fee at 0.
                        infri.Amount.Min = 4000;
                        infri.Amount.Max = 4000;
                        infri.TBNumber = "E3";
                    }
                    else if (infri.Overtime.TotalHours > 291)
                    {
                        infri.Amount.Min = 1000;
                        infri.Amount.Max = 1000;
                        infri.TBNumber = "E2";
                    }
                    else if (infri.Overtime.TotalHours > 288)
                    {
                        infri.Amount.Min = 500;
                        infri.Amount.Max = 500;
                        infri.TBNumber = "E1";
                    }
                    break;
                case InfringementNumber.s13:
                    // The else-if below covers the flat D21 band from 156 up to and including 159
                    // hours.
                    if (infri.Overtime.TotalHours > 159)
                    {
                        // Example: 163 hours loops at 163 and 160, so extra = 1000 and the fee is
                        // 5000.
                        z = infri.Overtime.TotalHours;
                        do
                        {
                            extra = extra + 500;
                            z = z - 3;
                        } while (z > 159);
                        infri.Amount.Min = 4000 + extra;
                        infri.Amount.Max = 4000 + extra;
                        infri.TBNumber = "D21";
                    }
                    else if (infri.Overtime.TotalHours > 156)
                    {
                        infri.Amount.Min = 4000;
                        infri.Amount.Max = 4000;
                        infri.TBNumber = "D21";
                    }
                    else if (infri.Overtime.TotalHours > 147)
                    {
                        // Over 147 up to 156 hours is D20 and over 144 up to 147 is D19; 144 hours
                        // or less leaves the fee at 0.
                        infri.Amount.Min = 1000;
                        infri.Amount.Max = 1000;
                        infri.TBNumber = "D20";
                    }
                    else if (infri.Overtime.TotalHours > 144)
                    {
                        infri.Amount.Min = 500;
                        infri.Amount.Max = 500;
                        infri.TBNumber = "D19";
                    }
                    break;
                case InfringementNumber.s26:
                    // Counts up in 2-hour steps to 63; 60 hours loops at 60 and 62, so the fee is
                    // 5000. This case has no third band, and 67 hours or more leaves the fee at 0.
                    if (infri.Overtime.TotalHours < 63)
                    {
                        // 62 hours passes once and ends on 64 for 4500. 61 hours also passes once
                        // and stops exactly on 63, giving 4500 as well.
                        z = infri.Overtime.TotalHours;
                        do
                        {
                            extra = extra + 500;
                            z = z + 2;
                        } while (z < 63);
                        infri.Amount.Min = 4000 + extra;
                        infri.Amount.Max = 4000 + extra;
                        infri.TBNumber = "E5";
                    }
                    else if (infri.Overtime.TotalHours < 65)
                    {
                        // 63 up to 65 hours is flat E5, and 65 up to 67 falls to E4 below.
                        infri.Amount.Min = 4000;
                        infri.Amount.Max = 4000;
                        infri.TBNumber = "E5";
                    }
                    else if (infri.Overtime.TotalHours < 67)
                    {
                        infri.Amount.Min = 1000;
                        infri.Amount.Max = 1000;
                        infri.TBNumber = "E4";
                    }
                    break;
                case InfringementNumber.s39:
                    // The kind is set to EG_Förordningen here, yet the fee and code below are
                    // still written, unlike the other EU regulation cases.
                    infri.Infrikind = InfringementKind.EG_Förordningen;
                    if (infri.Overtime.TotalHours > 6)
                    {
                        // Adds 500 per started 1.5-hour step above 6; 8 hours loops at 8 and 6.5,
                        // so the fee is 5000.
                        z = infri.Overtime.TotalHours;
                        do
                        {
                            extra = extra + 500;
                            z = z - 1.5;
                        } while (z > 6);
                        // 7.5 hours passes once and ends exactly on 6, giving 4500.
                        infri.Amount.Min = 4000 + extra;
                        infri.Amount.Max = 4000 + extra;
                        infri.TBNumber = "E7";
                    }
                    else if (infri.Overtime.TotalHours > 4.5)
                    {
                        // Over 4.5 up to 6 hours is flat E7 and over 3 up to 4.5 is E6. At 3 hours
                        // or less the fee stays 0, with the EG_Förordningen kind already set.
                        infri.Amount.Min = 4000;
                        infri.Amount.Max = 4000;
                        infri.TBNumber = "E7";
                    }
                    else if (infri.Overtime.TotalHours > 3)
                    {
                        infri.Amount.Min = 1000;
                        infri.Amount.Max = 1000;
                        infri.TBNumber = "E6";
                    }
                    break;
                #endregion



                #region not reading and printing card
                // Flat fees that do not depend on any measured time.
                case InfringementNumber.r25:
                case InfringementNumber.r26:
                    // These flat cases, like s38 and s40 below, keep the Straffavgift kind set at
                    // the top of the method.
                    infri.Amount.Min = 500;
                    infri.Amount.Max = 500;
                    infri.TBNumber = "K9";
                    break;
                case InfringementNumber.s38:
                case InfringementNumber.s40:
                    infri.Amount.Min = 2000;
                    infri.Amount.Max = 2000;
                    infri.TBNumber = "H16";
                    break;
                #endregion
                // Any infringement number not listed is treated as EU regulation with fee 0 and an
                // empty code.
                default:
                    infri.Infrikind = InfringementKind.EG_Förordningen;
                    break;
            }
        }
        #endregion
    }
}
