using Velterex.SigmaAPI;
using C1.Win.C1Gauge;
using RxMS.Loadbank;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace LoadBankUI.Gauges
{
    public class SensorGaugeTag
    {
        public object Tag = null;
        public int SensorIndex = -1;
        public LoadbankSensorConfigItem SCI = null;
        public SigmaSingleSensor sss = null;
        public string NiceName = "";
        public bool ShrinkTotalRange = false;
        public bool UseSIUnits = false;
        public bool UseAlternateAlarmLow = false;
        public double AlternateAlarmLow = 0;
        public C1Gauge oHolderG = null;
        public C1RadialGauge oGauge = null;
        public C1GaugeSingleLabel oValueLabel = null;
        public C1GaugeCaption oCaptionUnits = null;
        public C1GaugeRectangle oBoxValue = null;
        public C1GaugeRange oRangeLow = null;
        public C1GaugeRange oRangeLow2 = null;
        public C1GaugeRange oRangeHigh = null;
        public C1GaugeRange oRangeHigh2 = null;
        public double ValFromReadings = double.NaN;

        public void SetValLabelPosition(double X, double Y)
        {
            if (this.oValueLabel != null)
            {
                this.oValueLabel.Location = X;

                this.oValueLabel.OrthogonalOffset = Y;
            }
        }

        /// <summary>
        /// Keeps the raw reading in ValFromReadings and shows it converted only when UseSIUnits is
        /// set. SCI wins over sss when both exist; with neither, the raw value is shown. Nothing
        /// happens while oGauge is null.
        /// </summary>
        public void UpdateValue(double Val)
        {
            if (this.oGauge != null)
            {
                this.ValFromReadings = Val;
                double dtoDisplay = this.ValFromReadings;
                if (this.UseSIUnits)
                {
                    if (this.SCI != null)
                    {
                        dtoDisplay = this.SCI.ToSIValue(this.ValFromReadings);
                    }
                    else
                        if (this.sss != null)
                    {
                        dtoDisplay = this.sss.ToSIValue(this.ValFromReadings);
                    }
                }

                this.oGauge.Value = dtoDisplay;

                // Label placement is chosen from the gauge name prefix. It is passed the raw Val,
                // not the converted display value, so it compares against ranges in reading units.
                if (this.oGauge.Name.StartsWith("RadLeft"))
                {
                    AdjustRadialLeft(this, Val);
                }
                else
                    if (this.oGauge.Name.StartsWith("RadRight"))
                {
                    AdjustRadialRight(this, Val);
                }
            }
        }

        /// <summary>
        /// Moves the value label and box depending on which half of the range Val is in, so they
        /// stay off the coloured ranges. Needs oBoxValue set, since it is used without a null
        /// check.
        /// </summary>
        public static void AdjustRadialLeft(SensorGaugeTag SGT, double Val)
        {
            LoadbankSensorConfigItem oSCI = SGT.SCI;

            double RangeLow = 0;
            // Default range 0 to 250 is used when there is no SCI or ShrinkTotalRange is set.
            double RangeHigh = 250.0;
            //No SCI or just ignore it, use default range. Otherwise accept SCI provided range.
            if ((oSCI != null) && (!SGT.ShrinkTotalRange))
            {
                RangeLow = oSCI.RangeLow;
                RangeHigh = oSCI.RangeHigh;
            }

            double FullRange = RangeHigh - RangeLow;

            // Threshold is the midpoint of the range, e.g. 0 to 250 gives 125; lower values put
            // the label at the left.
            if (Val < (RangeHigh - (0.5 * (FullRange))))
            {
                //Shifts Value Label to left;
                SGT.SetValLabelPosition(-30, 5);

                //These two create a diesel exhaust centering effect on the box.
                SGT.oBoxValue.CenterPointX = 0.47;
                SGT.oBoxValue.CenterPointY = 0.345;
            }
            else
            {
                //Moves value label back a little and down a lot to not overlap colors.
                SGT.SetValLabelPosition(-1, 35);

                //These two create a landscape centering effect on the box.
                SGT.oBoxValue.CenterPointX = 0.325;
                SGT.oBoxValue.CenterPointY = 0.49;
            }
        }

        /// <summary>
        /// Same rule as AdjustRadialLeft but with its own defaults and box positions, mirrored for
        /// the right-hand gauge.
        /// </summary>
        public static void AdjustRadialRight(SensorGaugeTag SGT, double Val)
        {
            LoadbankSensorConfigItem oSCI = SGT.SCI;

            double RangeLow = -20;
            // Default range -20 to 100, so the midpoint threshold is 100 - 60 = 40.
            double RangeHigh = 100;
            //No SCI or just ignore it, use default range. Otherwise accept SCI provided range.
            if ((oSCI != null) && (!SGT.ShrinkTotalRange))
            {
                RangeLow = oSCI.RangeLow;
                RangeHigh = oSCI.RangeHigh;
            }

            double FullRange = RangeHigh - RangeLow;

            // Values below the midpoint use the left layout; values at or above it use the lower
            // layout.
            if (Val < (RangeHigh - (0.5 * (FullRange))))
            {
                //Shifts Value Label to left;
                SGT.SetValLabelPosition(-30, 7);

                //These two create a diesel exhaust centering effect on the box.
                SGT.oBoxValue.CenterPointX = 0.535;
                SGT.oBoxValue.CenterPointY = 0.345;
            }
            else
            {
                //Moves value label back a little and down a lot to not overlap colors.
                SGT.SetValLabelPosition(-1, 35);

                //These two create a landscape centering effect on the box.
                SGT.oBoxValue.CenterPointX = 0.675;
                SGT.oBoxValue.CenterPointY = 0.49;
            }
        }
    }
}
