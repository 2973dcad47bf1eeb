/*
 * Builds ComponentOne radial gauges for sensor readings: a right and a left quarter-circle pair, a
 * round temperature dial, a pressure dial and a flow dial. Each builder that takes a
 * SensorGaugeTag first calls MassageValues to turn its own fallback range into scale ends, alarm
 * limits and unit text. It then derives a label interval from the span and assembles the cap,
 * pointer, decorators and face shapes from the private factory helpers at the bottom. Those
 * builders also store the value label, the low and high alarm bands, the unit caption and the
 * value box on the tag, so code holding the tag can reach them after the gauge is returned. The
 * pressure builder reads a config item directly and stores nothing on a tag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using C1.Win.C1Gauge;

using RxMS.Loadbank;
using Velterex.SigmaAPI;

namespace LoadBankUI.Gauges
{
    /// <summary>
    /// Holds no state: every method is static and works only on its arguments and the objects it
    /// creates, apart from the fields it writes on the tag passed in.
    /// </summary>
    public static class GaugeBuilder
    {
        /// <summary>
        /// Resolves the scale ends, alarm limits and unit for a tag. dL and dH are the caller's
        /// fallback range, kept when the tag has no config item or when ShrinkTotalRange is set.
        /// Alarm limits come from the config item if present, otherwise from the sigma sensor,
        /// otherwise they equal the scale ends. With UseSIUnits set, all four numbers are
        /// converted, preferring the config item over the sigma sensor. When both sources are null
        /// the unit stays empty and nothing is converted, even with UseSIUnits set.
        /// </summary>
        public static void MassageValues(SensorGaugeTag SGT, double dL, double dH
            ,out string strUnit
            , out double LowestValue, out double HighestValue
            , out double BadLow, out double BadHigh)
        {
            LoadbankSensorConfigItem sci = SGT.SCI;
            SigmaSingleSensor Sss = SGT.sss;

            // Every out parameter must be assigned before returning. These values cover the case
            // where neither source is present.
            strUnit = "";
            LowestValue = dL;
            HighestValue = dH;

            // ShrinkTotalRange keeps the caller's fallback range even when a config item exists.
            // Only the alarm limits and unit then come from the item.
            if ((sci != null) && (!SGT.ShrinkTotalRange))
            {
                LowestValue = sci.RangeLow;
                HighestValue = sci.RangeHigh;
            }

            // Until a source overrides them, the alarm limits sit on the scale ends. The low and
            // high bands built later then have From equal to To.
            BadLow = LowestValue; //default only
            BadHigh = HighestValue;
            // The config item wins over the sigma sensor. The sensor branch runs only when there
            // is no item.
            if (sci != null)
            {
                strUnit = abaseSensorStruct.Unit4Type(sci.SensorType, SGT.UseSIUnits);
                BadLow = sci.AlarmLow;
                BadHigh = sci.AlarmHigh;
            }
            else if (Sss != null)
            {
                strUnit = SigmaSingleSensor.Unit4Type(Sss.SensorType, SGT.UseSIUnits);
                // The current BadLow and BadHigh, still equal to the scale ends, go in as
                // defaults. The result is read as element 0 for the low limit and element 1 for
                // the high limit, so the array must hold at least two values.
                double[] dd = SigmaSingleSensor.GetAlarmLowHighFromType(Sss, BadLow, BadHigh);
                BadLow = dd[0];
                BadHigh = dd[1];
            }

            // Conversion runs after the alarm limits are chosen, so the range and the limits are
            // converted by the same source in one place.
            if (SGT.UseSIUnits)
            {
                // Alarm limits are rounded to three decimal places, while the scale ends are
                // pushed to whole numbers.
                int siz = 3;
                if (sci != null)
                {   //only for gauges, sigma rework will handle own stuff
                    // Floor for the bottom and ceiling for the top push the converted scale
                    // outward to whole numbers, so it never shrinks inside the converted values.
                    // Example: if ToSIValue gives -17.8 and 121.1, the scale runs from -18 to 122,
                    // while alarm limits keep up to three decimals.
                    LowestValue = Math.Floor(sci.ToSIValue(LowestValue));
                    HighestValue = Math.Ceiling(sci.ToSIValue(HighestValue));
                    BadLow = Math.Round(sci.ToSIValue(BadLow),siz);
                    BadHigh = Math.Round(sci.ToSIValue(BadHigh),siz);
                }
                else if (Sss != null)
                {
                    // Same conversion through the sigma sensor, used only when there is no config
                    // item.
                    LowestValue = Math.Floor(Sss.ToSIValue(LowestValue));
                    HighestValue = Math.Ceiling(Sss.ToSIValue(HighestValue));
                    BadLow = Math.Round(Sss.ToSIValue(BadLow),siz);
                    BadHigh = Math.Round(Sss.ToSIValue(BadHigh),siz);
                }
            }

            return;
        }

        /// <summary>
        /// Builds the right half of a paired display: a 90-degree sweep starting at angle 0,
        /// pointer origin at (0.2, 0.8), fallback range -20 to 100. The scale is reversed, and
        /// Minimum and Maximum are given the high and low ends, mirroring CreateRadialLeft. It
        /// alone caps the label interval at half the span and switches the value label to one
        /// decimal for small spans.
        /// </summary>
        public static C1.Win.C1Gauge.C1RadialGauge CreateRadialRight(SensorGaugeTag SGT, double Val)
        {
            // The sensor index keeps names unique per sensor. It is used in the gauge name and in
            // the face shape name that the cover segment's clipping refers to.
            int SenIndex = SGT.SensorIndex;

            double LowestValue = -20, HighestValue = 100;
            string strUnit;
            double BadLow = LowestValue, BadHigh = HighestValue;
            // The fallback values are passed in, and the same variables receive the resolved
            // results.
            MassageValues(SGT, LowestValue, HighestValue, out strUnit, out LowestValue, out HighestValue, out BadLow, out BadHigh);
            double HowFar = HighestValue - LowestValue;

            // Base label interval. The loop below only ever raises it, and the half-span cap only
            // lowers it.
            double LabInt = 10;
            // Adds 10 to the label interval for each full 100 of span. Example: 0 to 250 gives
            // LabInt 30 with HowFar left at 50.
            while (HowFar > 100) { LabInt += 10; HowFar -= 100; }    //brute force gauge sizing!!!
            // Caps the label interval at half the full span, so a span under the interval still
            // gets a middle label. Example: 0 to 6 gives LabInt 3. This runs only in the
            // right-hand gauge.
            if (HighestValue - LowestValue < LabInt) { LabInt = (HighestValue - LowestValue) / 2; }

            Val = HighestValue;

            C1.Win.C1Gauge.C1RadialGauge gauge = new C1.Win.C1Gauge.C1RadialGauge();
            gauge.Radius = 0.76;
            gauge.StartAngle = 0; gauge.SweepAngle = 90;
            // The name is built from the sensor index, so two right gauges for different sensors
            // get different names.
            gauge.Name = "RadRight" + SGT.SensorIndex.ToString();

            #region Cap
            // RadialHalfCap and PressurePointer restyle the gauge's own cap and pointer in place,
            // without replacing them.
            RadialHalfCap(gauge.Cap);
            
            // The Offset of -13 must be set after PressurePointer, which sets -40. The later
            // assignment is the one kept, matching the offset RadialHalfPointer gives the left
            // gauge.
            PressurePointer(gauge.Pointer); gauge.Pointer.Offset = -13;
            gauge.PointerOriginX = 0.2; gauge.PointerOriginY = 0.8;
            #endregion Cap

            #region viewport & face
            gauge.Viewport.AspectPinX = 0.5F; gauge.Viewport.AspectPinY = 0.5F; gauge.Viewport.AspectRatio = 1F;
            // The reversed scale goes with the swapped Minimum and Maximum below. Changing one
            // without the other changes which end of the quarter sweep holds the low values.
            gauge.IsReversed = true;
            // Value starts at LowestValue, which on this gauge is the Maximum.
            gauge.Minimum = HighestValue; gauge.Maximum = LowestValue; gauge.Value = LowestValue;
            #endregion viewport & face

            #region shapes
            // Two extra cap circles layered over the styled cap, slightly different in radius and
            // gradient, with the same radii and colours as the left gauge.
            C1GaugeCapCircle ccl1 = CreateCircle( 4.5f, Color.FromArgb(203,207,217), Color.FromArgb(237,243,243) , false);
            C1GaugeCapCircle ccl2 = CreateCircle( 4.25f, Color.FromArgb(214,220,231), Color.FromArgb(210, 214, 225), true);
            
            gauge.Cap.MoreCircles.AddRange(new C1GaugeCapCircle[] { ccl1, ccl2 });

            // A large white segment over the face. Its clipping excludes the shape named "Face"
            // plus the sensor index, which is sec5 below, so both names must be built the same
            // way.
            C1.Win.C1Gauge.C1GaugeSegment scSeg = CreateSegment( 130, 100, -90, 160
                , Color.Transparent, Color.White, 1, 1, true);
            scSeg.Clippings.AddRange(new C1GaugeClipping[] { new C1GaugeClipping("Face" + SenIndex.ToString(), C1GaugeClipOperation.Exclude, 1f) });

            // A faint dotted sheen: white fading from 10% to 40% opacity over a 180-degree sweep.
            C1.Win.C1Gauge.C1GaugeSegment scDots = CreateSegment(15, 4, -110, 180
                , Color.Transparent, Color.White, 0.1, 0.4, true);

            gauge.CoverShapes.AddRange(new C1.Win.C1Gauge.C1GaugeBaseShape[] { scSeg, scDots });

            #endregion shapes

            #region decorators
            // Labels step by LabInt. Font size 6 is one point smaller than on the left gauge.
            C1.Win.C1Gauge.C1GaugeLabels gaugeScaleLabels1 = new C1.Win.C1Gauge.C1GaugeLabels
            {
                Interval = LabInt,
                Location = 88,
                Color = Color.FromArgb(21, 66, 139),
                FontSize = 6,
            };

            // Major marks fall on each label and minor marks every quarter interval. Example: span
            // 0 to 250 gives LabInt 30, so minor marks fall every 7.5. Both sets move from
            // CreateMarks' default location 60 to 70.
            C1.Win.C1Gauge.C1GaugeMarks marksbBig = CreateMarks(LabInt, 10, null);
            marksbBig.Location = 70; marksbBig.Width = 1.5f;
            C1.Win.C1Gauge.C1GaugeMarks marksSmall = CreateMarks(LabInt/4, 8,null);
            marksSmall.Filling.Color = Color.White;
            marksSmall.Location = 70;

            // Stored on the tag so the shown value can be updated later. Format "0##" prints the
            // value rounded to a whole number with at least one digit.
            SGT.oValueLabel = new C1.Win.C1Gauge.C1GaugeSingleLabel
            {
                Angle = 180,
                Location = -1,
                OrthogonalOffset = 35,
                Color = Color.Black,
                FontSize = 12,
                Format = "0##",
                PointerIndex = 1
            };
            // Only a full span under 10 switches to one decimal place.
            if (HighestValue - LowestValue < 10) { SGT.oValueLabel.Format = "0.0"; }

            // The low band runs from the scale bottom to BadLow and the high band from the scale
            // top to BadHigh. Both are stored on the tag, and CreateRange tapers each by which
            // bound is smaller.
            SGT.oRangeLow = CreateRange(LowestValue, BadLow, 74, 12, 5);
            SGT.oRangeHigh = CreateRange(HighestValue, BadHigh, 74, 12, 5);

            gauge.Decorators.AddRange(new C1.Win.C1Gauge.C1GaugeDecorator[] {
                 SGT.oRangeLow, SGT.oRangeHigh, gaugeScaleLabels1,
                    marksbBig, marksSmall, SGT.oValueLabel
                });
            #endregion decorators

            #region faceshapes
            // Five nested sectors over the same 0 to 90 sweep, each with tighter radii than the
            // one before, build a layered bezel. The innermost, sec5, is the one named for the
            // cover segment's clipping.
            C1GaugeSector sec1 = CreateSector(-22,102,0,90,17,14,Color.FromArgb(76,83,92)
                ,Color.FromArgb(215,215,229),Color.FromArgb(155,159,166),true);
            
            C1GaugeSector sec2 = CreateSector(-20, 100, 0, 90, 15, 12, Color.FromArgb(154, 158, 166)
                , Color.FromArgb(129, 128, 159), Color.FromArgb(154, 158, 166), true); sec2.Border.Thickness = 0.5;
            C1GaugeSector sec3 = CreateSector(-18.5, 98.5, 0, 90, 13.5,  10, null, Color.FromArgb(205, 207, 217), Color.FromArgb(237, 243, 243), false);
            sec3.Border.LineStyle = C1GaugeBorderStyle.None;
            C1GaugeSector sec4 = CreateSector(-16,96,0,90, 11, 8,null,Color.FromArgb(83,84,83),Color.FromArgb(231,240,241),true);
            sec4.Border.LineStyle = C1GaugeBorderStyle.None;
            C1GaugeSector sec5 = CreateSector(-15.5, 95.5, 0, 90, 10.5, 7.5,null, Color.FromArgb(242, 244, 245), Color.FromArgb(208,212,221), false);
            sec5.Border.LineStyle = C1GaugeBorderStyle.None;
            sec5.Gradient.Direction = C1GaugeGradientDirection.DiagonalRight;
            // This name must match the clipping added to scSeg above, or the cover segment is not
            // cut around the face.
            sec5.Name = "Face"+SenIndex.ToString();
            
            // The unit caption sits near the top right edge and shows the unit text chosen by
            // MassageValues.
            SGT.oCaptionUnits = new C1GaugeCaption { Text = strUnit, FontSize = 10 }; SGT.oCaptionUnits.CenterPointY = 0.1; SGT.oCaptionUnits.CenterPointX = 0.95;
            C1GaugeRectangle scRect = CreateRectangle(null, 0.1, 18, 25);
            scRect.CenterPointX = 0.95;

            // The value box is stored on the tag and drawn with a black border, just right of
            // centre.
            SGT.oBoxValue = CreateRectangle(Color.Black, 0.345, 15, 29); SGT.oBoxValue.CenterPointX = 0.535;

            // Only the shapes in this array reach the face, in array order.
            gauge.FaceShapes.AddRange(new C1.Win.C1Gauge.C1GaugeBaseShape[] { sec1, sec2, sec3, sec4, sec5, SGT.oBoxValue, SGT.oCaptionUnits });
            #endregion faceshapes

            // Called last, once the tag holds the new value label, bands, caption and box. It also
            // gets the resolved top of the scale.
            SensorGaugeTag.AdjustRadialRight(SGT, HighestValue); //circle things
            
            return gauge;
        }

        /// <summary>
        /// Left half of the pair: a 90-degree sweep from -90, pointer origin at (0.8, 0.8),
        /// fallback range 0 to 250, normal scale order. Unlike CreateRadialRight it uses
        /// RadialHalfPointer, a slightly wider cover segment and 7-point labels. It has no
        /// half-span cap on the label interval and no decimal format for small spans.
        /// </summary>
        public static C1.Win.C1Gauge.C1RadialGauge CreateRadialLeft(SensorGaugeTag SGT, double Val)
        {
            int SenIndex = SGT.SensorIndex;

            double LowestValue = 0;
            double HighestValue = 250;
            string strUnit;
            double BadLow = LowestValue, BadHigh = HighestValue;
            MassageValues(SGT, LowestValue, HighestValue, out strUnit, out LowestValue, out HighestValue, out BadLow, out BadHigh);
            double HowFar = HighestValue - LowestValue;

            double LabInt = 10;
            // Example: the fallback 0 to 250 runs the loop twice and gives LabInt 30. A span of
            // exactly 100 stays at 10 because the test is strictly greater.
            while (HowFar > 100) { LabInt += 10; HowFar -= 100; }    //brute force gauge sizing!!!

            Val = HighestValue;

            C1.Win.C1Gauge.C1RadialGauge gauge = new C1.Win.C1Gauge.C1RadialGauge();
            gauge.Radius = 0.76;
            gauge.StartAngle = -90; gauge.SweepAngle = 90;
            // The sensor index keeps the name distinct from other left gauges and from the
            // "RadRight" gauge of the same sensor.
            gauge.Name = "RadLeft" + SGT.SensorIndex.ToString();

            #region Cap
            RadialHalfCap(gauge.Cap);
            
            // RadialHalfPointer sets Offset -13 itself, so no override follows here.
            RadialHalfPointer(gauge.Pointer);
            gauge.PointerOriginX = 0.8; gauge.PointerOriginY = 0.8;
            #endregion Cap

            #region viewport & face
            gauge.Viewport.AspectPinX = 0.5F; gauge.Viewport.AspectPinY = 0.5F; gauge.Viewport.AspectRatio = 1F;
            // Normal order: Minimum is the low end, and Value starts there.
            gauge.Minimum = LowestValue; gauge.Maximum = HighestValue; gauge.Value = LowestValue;
            #endregion viewport & face

            #region shapes
            C1GaugeCapCircle ccl1 = CreateCircle( 4.5f, Color.FromArgb(203,207,217), Color.FromArgb(237,243,243), false );
            C1GaugeCapCircle ccl2 = CreateCircle( 4.25f, Color.FromArgb(214,220,231), Color.FromArgb(210, 214, 225),true);
            
            gauge.Cap.MoreCircles.AddRange(new C1GaugeCapCircle[] { ccl1, ccl2 });

            // Same white cover segment as the right gauge but with inner radius 140 and a
            // 150-degree sweep. It is clipped by the face shape named below.
            C1.Win.C1Gauge.C1GaugeSegment scSeg = CreateSegment( 140, 100, -90, 150
                ,Color.Transparent,Color.White,1,1,true);
            scSeg.Clippings.AddRange(new C1GaugeClipping[] { new C1GaugeClipping("Face" + SenIndex.ToString(), C1GaugeClipOperation.Exclude, 1f) });

            C1.Win.C1Gauge.C1GaugeSegment scDots = CreateSegment(15, 4, -110, 180
                 ,Color.Transparent,Color.White, 0.1, 0.4, true);

            gauge.CoverShapes.AddRange(new C1.Win.C1Gauge.C1GaugeBaseShape[] { scSeg, scDots });

            #endregion shapes

            #region decorators
            C1.Win.C1Gauge.C1GaugeLabels gaugeScaleLabels1 = new C1.Win.C1Gauge.C1GaugeLabels
            {
                Interval = LabInt,
                Location = 88,
                Color = Color.FromArgb(21, 66, 139),
                FontSize = 7,
            };

            // Major and minor marks at location 70, as on the right gauge. Minor spacing is a
            // quarter of LabInt.
            C1.Win.C1Gauge.C1GaugeMarks marksBig = CreateMarks(LabInt, 10, null);
            marksBig.Location = 70; marksBig.Width = 1.5f;
            C1.Win.C1Gauge.C1GaugeMarks marksSmall =
                CreateMarks(LabInt / 4, 8, null);
            marksSmall.Filling.Color = Color.White;
            marksSmall.Location = 70;

            // Same value label as the right gauge. It keeps the whole-number format at every span.
            SGT.oValueLabel = new C1.Win.C1Gauge.C1GaugeSingleLabel
            {
                Angle = 180,
                Location = -1,
                OrthogonalOffset = 35,
                Color = Color.Black,
                FontSize = 12,
                Format = "0##",
                PointerIndex = 1
            };

            // Low band from the bottom up to BadLow and high band from the top down to BadHigh,
            // stored on the tag.
            SGT.oRangeLow = CreateRange(LowestValue, BadLow, 74, 12, 5);
            SGT.oRangeHigh = CreateRange(HighestValue, BadHigh, 74, 12, 5);

            gauge.Decorators.AddRange(new C1.Win.C1Gauge.C1GaugeDecorator[] {
                    SGT.oRangeLow, SGT.oRangeHigh, gaugeScaleLabels1,
                    marksBig, marksSmall, SGT.oValueLabel
                });
            #endregion decorators

            #region faceshapes
            // Same five-layer bezel as the right gauge, swept from -90 instead of 0.
            C1GaugeSector sec1 = CreateSector(-22, 102, -90, 90, 17, 14, Color.FromArgb(76, 83, 92)
                , Color.FromArgb(215, 215, 229), Color.FromArgb(155, 159, 166), true);
            
            C1GaugeSector sec2 = CreateSector(-20, 100, -90, 90, 15, 12, Color.FromArgb(154, 158, 166)
                , Color.FromArgb(129, 128, 159), Color.FromArgb(154, 158, 166), true); sec2.Border.Thickness = 0.5;
            C1GaugeSector sec3 = CreateSector(-18.5, 98.5, -90, 90, 13.5, 10, null, Color.FromArgb(205, 207, 217), Color.FromArgb(237, 243, 243), false);
            sec3.Border.LineStyle = C1GaugeBorderStyle.None;
            C1GaugeSector sec4 = CreateSector(-16, 96, -90, 90, 11, 8,null, Color.FromArgb(83, 84, 83), Color.FromArgb(231, 240, 241), true);
            sec4.Border.LineStyle = C1GaugeBorderStyle.None;
            C1GaugeSector sec5 = CreateSector(-15.5, 95.5, -90, 90, 10.5, 7.5,null, Color.FromArgb(242, 244, 245), Color.FromArgb(208, 212, 221), false);
            sec5.Border.LineStyle = C1GaugeBorderStyle.None;
            sec5.Gradient.Direction = C1GaugeGradientDirection.DiagonalRight;
            // Must match the clipping name on scSeg above.
            sec5.Name = "Face" + SenIndex.ToString();
            
            // Unit caption near the top left edge, mirroring the right gauge's 0.95.
            SGT.oCaptionUnits = new C1GaugeCaption { Text = strUnit, FontSize = 10 }; SGT.oCaptionUnits.CenterPointY = 0.1; SGT.oCaptionUnits.CenterPointX = 0.05;
            C1GaugeRectangle scRect = CreateRectangle(null, 0.1, 18, 25);
            scRect.CenterPointX = 0.05;
            
            // Value box just left of centre at 0.47, against 0.535 on the right gauge.
            SGT.oBoxValue = CreateRectangle(Color.Black, 0.345, 15, 29); SGT.oBoxValue.CenterPointX = 0.47;
            gauge.FaceShapes.AddRange(new C1.Win.C1Gauge.C1GaugeBaseShape[] { sec1, sec2, sec3, sec4, sec5, SGT.oBoxValue, SGT.oCaptionUnits });
            #endregion faceshapes

            // Called last, after the tag's parts are set, with the resolved top of the scale.
            SensorGaugeTag.AdjustRadialLeft(SGT, HighestValue); //circle things

            return gauge;
        }

        /// <summary>
        /// Full round dial: a 260-degree sweep from -130, radius 0.45, fallback range 0 to 250. It
        /// sets no gauge name and uses no sensor index. It styles the cap and pointer inline, puts
        /// the alarm bands at location 50 and draws three stacked ellipses as the face.
        /// </summary>
        public static C1.Win.C1Gauge.C1RadialGauge CreateRadialGaugeTemperature(SensorGaugeTag SGT, double Val)
        {
            double LowestValue = 0;
            double HighestValue = 250;
            string strUnit;
            double BadLow = LowestValue, BadHigh = HighestValue;
            MassageValues(SGT, LowestValue, HighestValue, out strUnit, out LowestValue, out HighestValue, out BadLow, out BadHigh);

            double HowFar = HighestValue - LowestValue;

            double LabInt = 10;
            // Example: the fallback 0 to 250 gives LabInt 30, so labels and major marks every 30
            // and minor marks every 7.5.
            while (HowFar > 100) { LabInt += 10; HowFar -= 100; }    //brute force gauge sizing!!!

            C1.Win.C1Gauge.C1RadialGauge gauge = new C1.Win.C1Gauge.C1RadialGauge();
            gauge.Radius = 0.45;
            gauge.StartAngle = -130; gauge.SweepAngle = 260;

            #region cap
            // Light grey cap with a diagonal linear gradient. SwapColors reverses the
            // WhiteSmoke-to-LightGray order.
            gauge.Cap.Border.Color = System.Drawing.Color.DarkGray;
            gauge.Cap.Filling.BrushType = C1.Win.C1Gauge.C1GaugeBrushType.LinearGradient;
            gauge.Cap.Filling.Color = System.Drawing.Color.WhiteSmoke;
            gauge.Cap.Filling.Color2 = System.Drawing.Color.LightGray;
            gauge.Cap.Filling.SwapColors = true;
            gauge.Cap.Gradient.Direction = C1GaugeGradientDirection.DiagonalRight;
            gauge.Cap.Gradient.Falloff = C1GaugeGradientFalloff.Linear;
            gauge.Cap.Gradient.FocusScaleX = 0.3;
            gauge.Cap.Gradient.FocusScaleY = 0.3;
            gauge.Cap.Radius = 12.0f;
            gauge.Cap.Shadow.Visible = true;

            #region pointer
            // Salmon thumb pointer. Offset -20 extends it back past the centre, and the 2-second
            // sweep time animates value changes.
            gauge.Pointer.Border.Color = System.Drawing.Color.IndianRed;
            gauge.Pointer.Border.LineStyle = C1GaugeBorderStyle.None;
            gauge.Pointer.Filling.Color = System.Drawing.Color.Salmon;
            gauge.Pointer.Filling.HatchStyle = C1.Win.C1Gauge.C1GaugeHatchStyle.CenterSpotlight;
            gauge.Pointer.Length = 90F;
            gauge.Pointer.Offset = -20F;
            gauge.Pointer.Shadow.Visible = true;
            gauge.Pointer.Shape = C1.Win.C1Gauge.C1GaugePointerShape.Thumb;
            gauge.Pointer.Width = 6;
            gauge.Pointer.SweepTime = 2F;
            #endregion pointer
            #endregion cap

            #region Face and related
            // Normal scale order, starting at the bottom.
            gauge.Minimum = LowestValue;
            gauge.Maximum = HighestValue;
            gauge.Value = LowestValue;

            // AllowFlip lets labels turn on the lower part of the wide sweep.
            C1.Win.C1Gauge.C1GaugeLabels gaugeScaleLabels1 = new C1.Win.C1Gauge.C1GaugeLabels
            {
                Interval = LabInt,
                Location = 75,
                AllowFlip = true,
                Color = Color.Black,
                FontSize = 10,
            };

            // Both mark sets are aligned Outside with a dark border. The quarter gauges use
            // CreateMarks' default Center alignment instead. These keep the default location 60.
            C1GaugeMarks marksBig = CreateMarks(LabInt, 12, Color.FromArgb(64, 64, 64),C1GaugeAlignment.Outside);
            C1GaugeMarks marksSmall = CreateMarks(LabInt/ 4, 5,  Color.FromArgb(64, 64, 64), C1GaugeAlignment.Outside);
            // Stored on the tag. It sits at location 52 with no orthogonal offset, unlike the
            // quarter gauges.
            SGT.oValueLabel = new C1.Win.C1Gauge.C1GaugeSingleLabel
            {
                Angle = 180,
                Location = 52f,
                FontSize = 14,
                Color = Color.Black,
                Format = "0##",
                PointerIndex = 1
            };

            // Alarm bands at location 50, wide 15 and narrow 5, stored on the tag.
            SGT.oRangeLow = CreateRange(LowestValue, BadLow, 50, 15, 5);
            SGT.oRangeHigh = CreateRange(HighestValue, BadHigh, 50, 15, 5);

            gauge.Decorators.AddRange(new C1.Win.C1Gauge.C1GaugeDecorator[] {
                 SGT.oRangeLow, SGT.oRangeHigh, gaugeScaleLabels1,
                    marksBig, marksSmall, SGT.oValueLabel
                });
            #endregion Face and related

            #region shapes
            // Three face ellipses with alternating gradient colours, passed to the helper as
            // given, including NaN sizes for the middle one.
            C1GaugeEllipse[] scEllipses = new C1GaugeEllipse[] { 
                CreateEllipseSwappy(-1.05, -1.05, Color.WhiteSmoke, Color.LightGray, false, false),
            CreateEllipseSwappy(double.NaN, double.NaN, Color.LightGray, Color.WhiteSmoke, false,false),
            CreateEllipseSwappy(-0.93, -0.93, Color.White, Color.Gainsboro, false, false)
             };
            // Only the innermost ellipse gets a linear falloff with focus 0.08.
            scEllipses[2].Gradient.Focus = 0.08;
            scEllipses[2].Gradient.Falloff = C1GaugeGradientFalloff.Linear;

            // Unit caption low on the dial at 0.88, in a larger font than the quarter gauges.
            SGT.oCaptionUnits = new C1GaugeCaption { Text = strUnit, FontSize = 14 }; SGT.oCaptionUnits.CenterPointY = 0.88;

            // Value box at 0.76, below centre, stored on the tag.
            SGT.oBoxValue = CreateRectangle(Color.Black, 0.76, 20, 39);

            gauge.FaceShapes.AddRange(new C1.Win.C1Gauge.C1GaugeBaseShape[] { scEllipses[0],scEllipses[1],scEllipses[2], SGT.oCaptionUnits, SGT.oBoxValue});
            #endregion shapes

            return gauge;
        }

        /// <summary>
        /// Builds the pressure dial straight from a config item. It uses the item's range, alarm
        /// limits and non-SI unit, with no MassageValues call and no tag, so none of its parts are
        /// kept for later updates. lsci must be non-null, since the first reads dereference it.
        /// </summary>
        public static C1.Win.C1Gauge.C1RadialGauge CreateRadialGaugePSI(LoadbankSensorConfigItem lsci, double Val)
        {
            bool needSegment = false;

            double LowestValue = lsci.RangeLow;
            double HighestValue = lsci.RangeHigh;
            double BadLow = lsci.AlarmLow, BadHigh = lsci.AlarmHigh;
            // The false argument always selects the non-SI unit text, and no value is converted.
            string strUnit = abaseSensorStruct.Unit4Type(lsci.SensorType, false);

            double HowFar = HighestValue - LowestValue;
            double LabInt = 10;
            // Same interval rule as the other dials, but the marks below divide it by 2 and 10
            // instead of 4.
            while (HowFar > 100) { LabInt += 10; HowFar -= 100; }    //brute force gauge sizing!!!

            C1.Win.C1Gauge.C1RadialGauge gauge = new C1.Win.C1Gauge.C1RadialGauge(){
                Radius = 0.45, StartAngle = -130, SweepAngle = 260,
            };

            #region cap
            // Gold-to-black elliptic cap with a thick black border.
            gauge.Cap.Border.Color = Color.Black;
            gauge.Cap.Border.Thickness = 2;
            gauge.Cap.Filling.BrushType = C1.Win.C1Gauge.C1GaugeBrushType.LinearGradient;
            gauge.Cap.Filling.Color = Color.Gold;
            gauge.Cap.Filling.Color2 = Color.Black;
            gauge.Cap.Gradient.Direction = C1GaugeGradientDirection.Elliptic;
            gauge.Cap.Shadow.Visible = true;
            #region pointer
            // Custom pointer with a swelling base. Length 116 and Offset -40 make it longer than
            // the temperature dial's pointer.
            gauge.Pointer.Border.Color = Color.FromArgb(53,72,105);
            gauge.Pointer.Border.LineStyle = C1GaugeBorderStyle.None;
            gauge.Pointer.CustomShape.EndWidth = 2F;
            gauge.Pointer.CustomShape.StartAngle = 5f;
            gauge.Pointer.CustomShape.StartRadius = 5f;
            gauge.Pointer.CustomShape.StartSwellAngle = -50F;
            gauge.Pointer.CustomShape.StartSwellLength = 5f;
            gauge.Pointer.CustomShape.StartSwellWidth = 10f;
            gauge.Pointer.CustomShape.StartWidth = 10F;
            gauge.Pointer.Filling.Color = Color.Black;
            gauge.Pointer.Filling.HatchStyle = C1.Win.C1Gauge.C1GaugeHatchStyle.CenterSpotlight;
            gauge.Pointer.Length = 116F;
            gauge.Pointer.Offset = -40F;
            gauge.Pointer.Shadow.Visible = true;
            gauge.Pointer.Shape = C1.Win.C1Gauge.C1GaugePointerShape.Custom;
            gauge.Pointer.SweepTime = 2F;
            #endregion pointer
            #endregion cap

            #region Face and related
            gauge.Minimum = LowestValue;
            gauge.Maximum = HighestValue;
            gauge.Value = LowestValue;

            C1.Win.C1Gauge.C1GaugeSegment scDots = CreateSegment();

            // Labels at location 85 with no colour set, so the library default colour applies.
            C1.Win.C1Gauge.C1GaugeLabels gaugeScaleLabels1 = new C1.Win.C1Gauge.C1GaugeLabels
            {
                Interval = LabInt,
                Location = 85,
                AllowFlip = true,
                FontSize = 10,
            };

            // Example: LabInt 20 gives the larger marks every 10 and the smaller ones every 2,
            // both centre-aligned at the default location 60.
            C1.Win.C1Gauge.C1GaugeMarks marks2 = CreateMarks(LabInt / 2, 12,Color.FromArgb(64, 64, 64), C1GaugeAlignment.Center);
            C1.Win.C1Gauge.C1GaugeMarks marks3 = CreateMarks(LabInt/10,  8,  null, C1GaugeAlignment.Center);

            // The value label is a local, not stored anywhere, so its text cannot be updated
            // through a tag.
            C1.Win.C1Gauge.C1GaugeSingleLabel valueLabel = new C1.Win.C1Gauge.C1GaugeSingleLabel
            {
                Angle = 180,
                Location = 39,
                Color = Color.Black,
                FontSize = 12,
                Format = "0##",
                PointerIndex = 1,
            };
            // Red alarm bands from each scale end to its alarm limit, local to this gauge.
            C1.Win.C1Gauge.C1GaugeRange range1 = CreateRange(LowestValue, BadLow, 50, 15, 5);
            C1.Win.C1Gauge.C1GaugeRange range2 = CreateRange(HighestValue, BadHigh, 50, 15, 5);

            gauge.Decorators.AddRange(new C1.Win.C1Gauge.C1GaugeDecorator[] {
                    gaugeScaleLabels1,
                    marks2,
                    marks3,
                    valueLabel ,
                    range1,
                    range2,
                });
            #endregion Face and related

            #region shapes
            // Outer and middle ellipses take vertical gradients with swapped colours. The third,
            // built inline, runs a diagonal linear gradient.
            C1.Win.C1Gauge.C1GaugeEllipse ellipseOuter = CreateEllipseSwappy(-1.08 , -1.08 , Color.FromArgb(188,199,216), Color.White, true, true);
            C1.Win.C1Gauge.C1GaugeEllipse ellipseBlue = CreateEllipseSwappy(-1.02, -1.02, Color.White, Color.FromArgb(188, 199, 216),false,true);
            C1.Win.C1Gauge.C1GaugeEllipse ellipseGreen2 = new C1.Win.C1Gauge.C1GaugeEllipse
            {
                Border = { LineStyle = C1GaugeBorderStyle.None },
                Filling = { BrushType = C1GaugeBrushType.LinearGradient, Color = Color.White, Color2 = Color.FromArgb(188, 199, 216) },
                Gradient =
                    { Direction = C1GaugeGradientDirection.DiagonalRight, Falloff = C1GaugeGradientFalloff.Linear, Focus = 0.08 }
            };

            // Unit caption at 0.8, below centre.
            C1.Win.C1Gauge.C1GaugeCaption caption1 = new C1.Win.C1Gauge.C1GaugeCaption { Text = strUnit, FontSize = 12 }; caption1.CenterPointY = 0.8;
            // This rectangle uses the same values as CreateRectangle's defaults, apart from the
            // default border colour.
            C1.Win.C1Gauge.C1GaugeRectangle RectangleSignal = CreateRectangle(null, 0.69, 20, 39);

            if (needSegment)
            {
                gauge.CoverShapes.AddRange(new C1.Win.C1Gauge.C1GaugeBaseShape[] { scDots });
            }

            gauge.FaceShapes.AddRange(new C1.Win.C1Gauge.C1GaugeBaseShape[] { ellipseOuter, 
                ellipseBlue, ellipseGreen2, caption1, RectangleSignal});
            #endregion shapes

            return gauge;
        }

        /// <summary>
        /// Flow dial: a 280-degree sweep from -140, fallback range 0 to 320. When the tag has a
        /// sigma sensor, the low end gets two bands instead of one: red below a fixed limit and
        /// yellow from there up to the alarm low.
        /// </summary>
        public static C1.Win.C1Gauge.C1RadialGauge CreateRadialGaugeFlow(SensorGaugeTag SGT, double Val)
        {
            double LowestValue = 0;
            double HighestValue = 320;
            string strUnit;
            double BadLow = LowestValue, BadHigh = HighestValue;
            MassageValues(SGT, LowestValue, HighestValue, out strUnit, out LowestValue, out HighestValue, out BadLow, out BadHigh);

            double HowFar = HighestValue - LowestValue;
            double LabInt = 10;
            // Example: the fallback 0 to 320 runs the loop three times (320, 220 and 120 are all
            // over 100), giving LabInt 40 and minor marks every 10.
            while (HowFar > 100) { LabInt += 10; HowFar -= 100; }    //brute force gauge sizing!!!

            C1.Win.C1Gauge.C1RadialGauge gauge = new C1.Win.C1Gauge.C1RadialGauge(){
                Radius = 0.45, StartAngle = -140, SweepAngle = 280,
            };

            #region cap
            // White-to-dark-grey cap, radius 12.
            gauge.Cap.Border.Color = Color.DimGray;
            gauge.Cap.Filling.BrushType = C1GaugeBrushType.LinearGradient;
            gauge.Cap.Filling.Color = Color.White;
            gauge.Cap.Filling.Color2 = Color.FromArgb(64, 64, 64);
            gauge.Cap.Radius = 12f;
            gauge.Cap.Shadow.Visible = true;

            #region pointer
            // Custom orange pointer with no offset, so it starts at the pivot.
            gauge.Pointer.Border.Color = Color.DimGray;
            gauge.Pointer.CustomShape.EndWidth = 2F;
            gauge.Pointer.CustomShape.StartWidth = 12F;
            gauge.Pointer.Filling.BrushType = C1GaugeBrushType.LinearGradient;
            gauge.Pointer.Filling.Color = Color.OrangeRed;
            gauge.Pointer.Filling.Color2 = Color.PeachPuff;
            gauge.Pointer.Filling.HatchStyle = C1.Win.C1Gauge.C1GaugeHatchStyle.CenterSpotlight;
            gauge.Pointer.Length = 86F;
            gauge.Pointer.Offset = -0F;
            gauge.Pointer.Shadow.Visible = true;
            gauge.Pointer.Shape = C1.Win.C1Gauge.C1GaugePointerShape.Custom;
            gauge.Pointer.SweepTime = 2F;
            #endregion pointer

            #endregion cap

            #region face
            gauge.Minimum = LowestValue;
            gauge.Maximum = HighestValue;
            gauge.Value = LowestValue;

            // IsRotated turns the labels to follow the sweep, and Location 68 keeps them inside
            // the mark ring at 82.
            C1.Win.C1Gauge.C1GaugeLabels gaugeScaleLabels1 = new C1.Win.C1Gauge.C1GaugeLabels
            {
                Interval = LabInt,
                IsRotated = true,
                Location = 68,
                Color = Color.Black,
                FontSize = 10,
            };

            // Thin blue band along the mark ring at location 82, width 5, with no border.
            C1.Win.C1Gauge.C1GaugeRange scaleRange = new C1.Win.C1Gauge.C1GaugeRange
            {
                Border = { LineStyle = C1GaugeBorderStyle.None },
                Filling = { Color = Color.DeepSkyBlue },
                Location = 82,
                Width = 5,
                AntiAliasing = C1GaugeRangeAntiAliasing.Automatic,
            };
            // Major marks are built inline with a flipped custom shape, not through CreateMarks,
            // so CreateMarks' location 60 does not apply.
            C1.Win.C1Gauge.C1GaugeMarks gaugeMarks1 = new C1.Win.C1Gauge.C1GaugeMarks
            {
                Interval = LabInt,
                Length = 12,
                FlipShape = true,
                Location = 82,
                Border = { Color = Color.FromArgb(64, 64, 64) },
                Filling = { Color = Color.White },
                Shape = C1GaugeMarkShape.Custom,
                CustomShape = { EndRadius = 1, EndWidth = 2, StartRadius = 1, StartWidth = 6 }
            };

            // Minor marks every quarter interval on the same ring.
            C1.Win.C1Gauge.C1GaugeMarks gaugeMarks2 = new C1.Win.C1Gauge.C1GaugeMarks
            {
                Interval = LabInt / 4,
                Length = 8,
                Location = 82,
                Width = 3,
                Border = { Color = Color.DimGray },
                Filling = { Color = Color.White }
            };

            // The initializer's Location and FontSize are replaced just below, so 55 and 16 are
            // the values in effect, with a small orthogonal shift of -5.
            SGT.oValueLabel = new C1.Win.C1Gauge.C1GaugeSingleLabel
            {
                Angle = 180,
                Location = 39,
                Color = Color.Black,
                FontSize = 12,
                Format = "0##",
                PointerIndex = 1,
            };
            SGT.oValueLabel.Location = 55;
            SGT.oValueLabel.FontSize = 16;
            SGT.oValueLabel.OrthogonalOffset = -5;


            // lowest keeps the alarm low that MassageValues has already resolved and converted.
            // BadLow is reset to 20 and converted here only under UseSIUnits, since that fixed
            // value did not pass through MassageValues. Example without SI: bottom 0 and alarm low
            // 35 give a red band from 0 to 20 and a yellow band from 20 to 35. Their widths meet
            // at 12 where they join.
            if (SGT?.sss != null) { 
                SigmaSingleSensor sss = SGT.sss;
                double lowest = BadLow; BadLow = 20;
                if (SGT.UseSIUnits)  {  BadLow = Math.Round(sss.ToSIValue(BadLow), 3); }
                
                SGT.oRangeLow = CreateRange(LowestValue, BadLow, 50, 15, 12);
                SGT.oRangeLow2 = CreateRange(Color.Yellow, BadLow, lowest, 50, 12, 5);
            }
            else
            {
                // Without a sigma sensor there is a single red band from the bottom to the alarm
                // low, as on the other dials.
                SGT.oRangeLow = CreateRange(LowestValue, BadLow, 50, 15, 5);
            }

            // The high band is built the same way in both cases.
            SGT.oRangeHigh = CreateRange(HighestValue, BadHigh, 50, 15, 5);     

            
            #endregion

            #region shapes
            C1.Win.C1Gauge.C1GaugeEllipse ellipseGreen1 = CreateEllipseSwappy(-1.08, -1.08
                , Color.LightGray, Color.Gray, false, false);

            C1.Win.C1Gauge.C1GaugeEllipse ellipseGreen2 = CreateEllipseSwappy(double.NaN, double.NaN
                , Color.Gray, Color.LightGray, false, false);

            C1.Win.C1Gauge.C1GaugeEllipse ellipseBlue = CreateEllipseSwappy(-0.95, -0.95
                , Color.LightGray, Color.Gray, false, false);

            // The value box is widened to 48 and centred at 0.5, 0.77, overriding the sizes passed
            // to CreateRectangle.
            SGT.oBoxValue = CreateRectangle(Color.Black, 0.69, 20, 39);
            SGT.oBoxValue.CenterPointY = 0.77;
            SGT.oBoxValue.CenterPointX = 0.5f;
            SGT.oBoxValue.Width = 48;

            // Unit caption centred near the bottom at 0.9.
            SGT.oCaptionUnits = new C1GaugeCaption { Text = strUnit, FontSize = 12 }; SGT.oCaptionUnits.CenterPointY = 0.9; SGT.oCaptionUnits.CenterPointX = 0.5f;

            // Decorators are gathered in a list so the optional second bands can be appended. Each
            // is added only when the tag holds a non-null value, whether set above or already
            // present on the tag.
            List<C1.Win.C1Gauge.C1GaugeDecorator> cdecor = new List<C1.Win.C1Gauge.C1GaugeDecorator>(new C1.Win.C1Gauge.C1GaugeDecorator[] {
                SGT.oRangeLow, SGT.oRangeHigh, gaugeScaleLabels1, scaleRange, gaugeMarks1, gaugeMarks2,
                SGT.oValueLabel
                });
            if (SGT.oRangeLow2 != null) { cdecor.Add(SGT.oRangeLow2); }
            if (SGT.oRangeHigh2 != null) { cdecor.Add(SGT.oRangeHigh2); }
            gauge.Decorators.AddRange(cdecor.ToArray() );

            gauge.FaceShapes.AddRange(new C1.Win.C1Gauge.C1GaugeBaseShape[] { ellipseGreen1, ellipseGreen2, ellipseBlue, SGT.oBoxValue, SGT.oCaptionUnits });
            #endregion

            return gauge;            
        }

        /// <summary>
        /// Styles the passed cap in place for both quarter gauges: radius 8, white-to-grey vertical
        /// gradient, and a dark shadow at 40% opacity.
        /// </summary>
        private static void RadialHalfCap(C1GaugeCap Cap)
        {
            Cap.Border.Color = Color.FromArgb(237, 243, 243);
            Cap.Filling.BrushType = C1GaugeBrushType.LinearGradient;
            Cap.Filling.Color = Color.White;
            Cap.Filling.Color2 = Color.FromArgb(204, 207, 217);
            Cap.Gradient.Direction = C1GaugeGradientDirection.Vertical;
            Cap.Radius = 8;
            Cap.Shadow.Color = Color.FromArgb(73, 80, 89);
            Cap.Shadow.Opacity = 0.4;
            Cap.Shadow.Visible = true;
        }

        /// <summary>
        /// Orange custom pointer for the left gauge. It sets Offset -13 itself, the same value the
        /// right gauge must reapply after PressurePointer.
        /// </summary>
        private static void RadialHalfPointer(C1GaugePointer Pointer)
        {
            Pointer.Border.Color = Color.FromArgb(200, 240, 90, 40);
            Pointer.CustomShape.StartWidth = 7;
            Pointer.CustomShape.EndWidth = 2;
            Pointer.CustomShape.StartRadius = 2;
            Pointer.CustomShape.EndRadius = 1;
            Pointer.Filling.BrushType = C1GaugeBrushType.LinearGradient;
            Pointer.Filling.Color = Color.FromArgb(240, 90, 40);
            Pointer.Filling.Color2 = Color.FromArgb(253, 207, 153);
            Pointer.Gradient.Direction = C1GaugeGradientDirection.DiagonalLeft;
            Pointer.Offset = -13;
            Pointer.Shadow.Color = Color.FromArgb(73, 80, 89);
            Pointer.Shadow.Opacity = 0.4;
            Pointer.Shadow.Visible = true;
            Pointer.Shape = C1GaugePointerShape.Custom;
            Pointer.SweepTime = 1;
        }

        /// <summary>
        /// Black custom pointer with a swelling base for the right gauge. Its Offset of -40 is
        /// overwritten by the caller afterwards.
        /// </summary>
        private static void PressurePointer(C1GaugePointer Pointer)
        {
            Pointer.Border.Color = Color.FromArgb(53, 72, 105);
            Pointer.Border.LineStyle = C1GaugeBorderStyle.None;
            Pointer.CustomShape.StartWidth = 7;
            Pointer.CustomShape.EndWidth = 2;
            Pointer.CustomShape.StartAngle = 5;
            Pointer.CustomShape.StartRadius = 5;
            Pointer.CustomShape.StartSwellAngle = -50;
            Pointer.CustomShape.StartSwellLength = 5;
            Pointer.CustomShape.StartSwellWidth = 1;
            Pointer.Filling.Color = Color.Black;
            Pointer.Filling.HatchStyle = C1GaugeHatchStyle.CenterSpotlight;
            Pointer.Offset = -40;
            Pointer.Shadow.Color = Color.FromArgb(73, 80, 89);
            Pointer.Shadow.Opacity = 0.4;
            Pointer.Shadow.Visible = true;
            Pointer.Shape = C1GaugePointerShape.Custom;
            Pointer.SweepTime = 1;
        }

        /// <summary>
        /// Creates one bezel layer. A null border colour leaves the library default border colour.
        /// With isVert false the gradient keeps its default direction.
        /// </summary>
        private static C1GaugeSector CreateSector(double innerR, double outerR, double startA, double sweepA
            , double centerR, double cornerR, Color? cBorder, Color c1, Color c2, bool isVert)
        {
            C1GaugeSector sector = new C1GaugeSector
            {
                InnerRadius = innerR,
                OuterRadius = outerR,
                StartAngle = startA,
                SweepAngle = sweepA,
                CenterRadius = centerR,
                CornerRadius = cornerR
            };
            if (cBorder.HasValue) { sector.Border.Color = cBorder.Value; }
            sector.Filling.BrushType = C1GaugeBrushType.LinearGradient;
            sector.Filling.Color = c1;
            sector.Filling.Color2 = c2;
            if (isVert) { sector.Gradient.Direction = C1GaugeGradientDirection.Vertical; }
            return sector;
        }

        /// <summary>
        /// Extra cap circle with a two-colour linear gradient, turned vertical on request.
        /// </summary>
        private static C1GaugeCapCircle CreateCircle(double Radius, Color c1, Color c2, bool isVert)
        {
            C1GaugeCapCircle circle = new C1GaugeCapCircle { Radius = Radius };
            circle.Filling.BrushType = C1GaugeBrushType.LinearGradient;
            circle.Filling.Color = c1;
            circle.Filling.Color2 = c2;
            if (isVert) { circle.Gradient.Direction = C1GaugeGradientDirection.Vertical; }
            return circle;
        }

        /// <summary>
        /// Fixed translucent highlight: white at 60% opacity fading to cornflower blue at 10%,
        /// inner radius 130 and a 190-degree sweep. Start angle and outer radius keep their
        /// defaults.
        /// </summary>
        private static C1GaugeSegment CreateSegment()
        {
            C1GaugeSegment segment = new C1GaugeSegment { InnerRadius = 130, SweepAngle = 190 };
            segment.Border.LineStyle = C1GaugeBorderStyle.None;
            segment.Filling.BrushType = C1GaugeBrushType.LinearGradient;
            segment.Filling.Color = Color.White;
            segment.Filling.Color2 = Color.CornflowerBlue;
            segment.Filling.Opacity = 0.6;
            segment.Filling.Opacity2 = 0.1;
            segment.Gradient.Direction = C1GaugeGradientDirection.Vertical;
            segment.Gradient.Falloff = C1GaugeGradientFalloff.Linear;
            return segment;
        }

        /// <summary>
        /// Borderless segment with a two-colour gradient. Opacities default to 1, and the gradient
        /// turns vertical only when isVert is set.
        /// </summary>
        private static C1GaugeSegment CreateSegment(double inR, double outR, double startA, double sweepA
            , Color c1, Color c2, double Op1 = 1, double Op2 = 1, bool isVert = false)
        {
            C1GaugeSegment segment = new C1GaugeSegment
            {
                InnerRadius = inR,
                OuterRadius = outR,
                StartAngle = startA,
                SweepAngle = sweepA
            };
            segment.Border.LineStyle = C1GaugeBorderStyle.None;
            segment.Filling.BrushType = C1GaugeBrushType.LinearGradient;
            segment.Filling.Color = c1;
            segment.Filling.Color2 = c2;
            segment.Filling.Opacity = Op1;
            segment.Filling.Opacity2 = Op2;
            if (isVert) { segment.Gradient.Direction = C1GaugeGradientDirection.Vertical; }
            return segment;
        }

        /// <summary>
        /// Location defaults to 60. The quarter gauges move their marks to 70 after creation, while
        /// the temperature and pressure dials keep 60. A null Border leaves the border colour
        /// unchanged.
        /// </summary>
        private static C1GaugeMarks CreateMarks(double Interval, double Length, Color? Border
            , C1GaugeAlignment A = C1GaugeAlignment.Center)
        {
            C1GaugeMarks marks = new C1GaugeMarks
            {
                Interval = Interval,
                Length = Length,
                Location = 60,
                Width = 1,
                Alignment = A
            };
            marks.Border.LineStyle = C1GaugeBorderStyle.None;
            marks.Filling.Color = Color.Black;
            if (Border.HasValue) { marks.Border.Color = Border.Value; }
            return marks;
        }

        private static C1GaugeMarks CreateMarks2(double Interval, double Length, Color? Border)
        {
            C1GaugeMarks marks = new C1GaugeMarks
            {
                Interval = Interval,
                Length = Length,
                Location = 55,
                Width = 1,
                Alignment = C1GaugeAlignment.Inside
            };
            marks.Border.LineStyle = C1GaugeBorderStyle.None;
            marks.Filling.Color = Color.Red;
            if (Border.HasValue) { marks.Border.Color = Border.Value; }
            return marks;
        }

        /// <summary>
        /// Gradient box with a DimGray border unless bColor is given. The defaults match the
        /// rectangle the pressure dial builds.
        /// </summary>
        private static C1GaugeRectangle CreateRectangle(Color? bColor = null, double centerY = 0.69, double H = 20, double W = 39)
        {
            C1GaugeRectangle rect = new C1GaugeRectangle
            {
                CenterPointY = centerY,
                Height = H,
                Width = W
            };
            rect.Border.Color = Color.DimGray;
            if (bColor.HasValue) { rect.Border.Color = bColor.Value; }
            rect.Filling.BrushType = C1GaugeBrushType.LinearGradient;
            rect.Filling.Color = Color.Gray;
            rect.Filling.Color2 = Color.White;
            rect.Gradient.Direction = C1GaugeGradientDirection.Vertical;
            rect.Gradient.Falloff = C1GaugeGradientFalloff.Linear;
            return rect;
        }

        private static C1GaugeEllipse CreateEllipseOdd(double H, double W, Color c1, Color c2)
        {
            C1GaugeEllipse ellipse = new C1GaugeEllipse { Height = H, Width = W, HitTestable = true };
            ellipse.Border.LineStyle = C1GaugeBorderStyle.None;
            ellipse.Filling.BrushType = C1GaugeBrushType.LinearGradient;
            ellipse.Filling.Color = c1;
            ellipse.Filling.Color2 = c2;
            return ellipse;
        }

        /// <summary>
        /// Borderless gradient ellipse. SwapColors reverses the two colours, and BeVert makes the
        /// gradient vertical. Sizes are passed through unchanged.
        /// </summary>
        private static C1GaugeEllipse CreateEllipseSwappy(double H, double W, Color c1, Color c2, bool BeVert, bool SwapColors)
        {
            C1GaugeEllipse ellipse = new C1GaugeEllipse { Height = H, Width = W };
            ellipse.Border.LineStyle = C1GaugeBorderStyle.None;
            ellipse.Filling.BrushType = C1GaugeBrushType.LinearGradient;
            ellipse.Filling.Color = c1;
            ellipse.Filling.Color2 = c2;
            if (SwapColors) { ellipse.Filling.SwapColors = true; }
            if (BeVert) { ellipse.Gradient.Direction = C1GaugeGradientDirection.Vertical; }
            return ellipse;
        }

        /// <summary>
        /// Alarm bands default to red. This overload only forwards to the coloured one.
        /// </summary>
        private static C1GaugeRange CreateRange(double vFrom, double vTo, double loc = 50, double bigW = 15, double littleW = 5)
        {
            return CreateRange(Color.Red, vFrom, vTo, loc, bigW, littleW);
        }

        /// <summary>
        /// Makes a tapered band between two values. Which of Width and Width2 gets the wide value
        /// depends only on which bound is smaller, not on argument order. Example: CreateRange(0,
        /// 20) gives Width 15 and Width2 5, while CreateRange(250, 230) gives Width 5 and Width2
        /// 15.
        /// </summary>
        private static C1GaugeRange CreateRange(Color FillColor, double vFrom, double vTo, double loc = 50, double bigW = 15, double littleW = 5)
        {
            C1GaugeRange range = new C1GaugeRange
            {
                From = vFrom,
                To = vTo,
                Location = loc
            };
            range.Border.Color = Color.DimGray;
            range.Filling.Color = FillColor;
            // Equal bounds, as when no alarm data exists, fall to the else branch and give Width
            // the narrow value.
            if (vFrom < vTo)
            {
                range.Width = bigW;
                range.Width2 = littleW;
            }
            else
            {
                range.Width = littleW;
                range.Width2 = bigW;
            }
            return range;
        }
    }
}
