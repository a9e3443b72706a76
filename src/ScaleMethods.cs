/*
 * Recomputes the axis limits of the curves in a CurveControl, either fitting each curve to its own
 * data, giving all curves one shared box, or staggering them vertically. The methods read limits
 * through ICurveDisplayInterface, merge them, let active drawing tools widen vertical ranges
 * through GetToolRangeForScale, pass vertical ranges through ValidateRange, and write the results
 * back with SetXLimits or SetLimits. They finish by calling UpdateFullDisplay and then Refresh on
 * the control, so the repaint sees the new limits.
 */
using DataVectorInterfaces;
using DisplayInterfaces;
using System;
using Display2DControls;

namespace Display2D
{
    internal class ScaleMethods
    {
        #region (public) Methods

        public ScaleMethods()
        { }

        /// <summary>
        /// Merges every curve's full display x limits into one horizontal range, then gives each
        /// curve its own vertical range: its data min and max within that range, widened by active
        /// tools and validated. The out values return the merged x range and the merged
        /// full-display y range, not the per-curve y limits that were set. They stay zero when no
        /// curve reports limits.
        /// </summary>
        public static void FullDisplay(CurveControl curveControl, out double newLeft, out double newRight, out double newTop, out double newBottom)
        {

            bool success = false;
            bool first = true;
            bool found = false;
            double xMin = 0; double xMax = 0; double yMin = 0; double yMax = 0;
            double Left = 0;
            double Right = 0;
            double Top = 0;
            double Bottom = 0;
            newLeft = 0; newRight = 0; newTop = 0; newBottom = 0;

            foreach (ICurveDisplayInterface curve in curveControl.AllCurves)
            {
                success = curve.GetFullDisplayLimits(ref xMin, ref xMax, ref yMin, ref yMax);
                if (success)
                {
                    ValidateRange(curveControl, curve.DataVector, ref yMin, ref yMax);

                    found = true;
                    // The first successful curve seeds the accumulators, so the merge compares
                    // against real values rather than the initial zeros.
                    if (first)
                    {
                        Left = xMin;
                        Right = xMax;
                        Top = yMin;
                        Bottom = yMax;
                        first = false;
                    }

                    // xMin above xMax means a reversed axis, so the union keeps the larger left
                    // and smaller right. Example: reversed curves (10, 0) and (20, 5) merge to
                    // Left 20, Right 0.
                    if (xMin > xMax)
                    {
                        Left = Math.Max(Left, xMin);
                        Right = Math.Min(Right, xMax);
                    }
                    else
                    {
                        Left = Math.Min(Left, xMin);
                        Right = Math.Max(Right, xMax);
                    }

                    // Vertically the same rule: with yMax above yMin the union takes the smaller
                    // top and larger bottom, otherwise the reversed order is kept.
                    if (yMax > yMin)
                    {
                        Top = Math.Min(Top, yMin);
                        Bottom = Math.Max(Bottom, yMax);
                    }
                    else
                    {
                        Top = Math.Max(Top, yMin);
                        Bottom = Math.Min(Bottom, yMax);
                    }
                }
            }

            if (found)
            {
                foreach (ICurveDisplayInterface curve in curveControl.AllCurves)
                {
                    // The shared x range is set first, so the GetMinMaxInRange call that follows
                    // is made against the new x limits.
                    success = curve.SetXLimits(Left, Right);
                    if (success)
                    {
                        success = curve.GetMinMaxInRange(ref yMin, ref yMax);
                        foreach (IDrawingToolInterface tool in curveControl.DisplayTools)
                        {
                            if (tool.ControlActive)
                                tool.GetToolRangeForScale(Left, Right, ref yMin, ref yMax);
                        }
                    }

                    if (success)
                    {
                        // Validation comes after the tool adjustment, so the scale range for the
                        // axis unit has the last word.
                        ValidateRange(curveControl, curve.DataVector, ref yMin, ref yMax);
                        success = curve.SetLimits(Left, Right, yMin, yMax);
                    }
                }

                newLeft = Left;
                newRight = Right;
                newTop = Top;
                newBottom = Bottom;

                curveControl.UpdateFullDisplay();
                curveControl.Refresh();
            }
        }

        /// <summary>
        /// Gives every curve the same box: the union of the full display x limits, applied with
        /// SetXLimits, then the union of each curve's in-range y min and max, widened by active
        /// tools. The out vertical values are the exact limits applied. Each out pair is filled
        /// only when its own pass found a curve.
        /// </summary>
        public static void CommonDisplay(CurveControl curveControl, out double newLeft, out double newRight, out double newTop, out double newBottom)
        {

            bool success = false;
            bool first = true;
            bool found = false;
            double xMin = 0; double xMax = 0; double yMin = 0; double yMax = 0;
            double Left = 0;
            double Right = 0;
            double Top = 0;
            double Bottom = 0;
            newLeft = 0; newRight = 0; newTop = 0; newBottom = 0;

            foreach (ICurveDisplayInterface curve in curveControl.AllCurves)
            {
                success = curve.GetFullDisplayLimits(ref xMin, ref xMax, ref yMin, ref yMax);
                if (success)
                {
                    found = true;
                    if (first)
                    {
                        Left = xMin;
                        Right = xMax;
                        first = false;
                    }

                    if (xMin > xMax)
                    {
                        Left = Math.Max(Left, xMin);
                        Right = Math.Min(Right, xMax);
                    }
                    else
                    {
                        Left = Math.Min(Left, xMin);
                        Right = Math.Max(Right, xMax);
                    }
                }
            }

            if (found)
            {
                // The x limits reach all curves before the vertical pass, so GetMinMaxInRange is
                // asked about the shared range.
                foreach (ICurveDisplayInterface curve in curveControl.AllCurves)
                    success = curve.SetXLimits(Left, Right);

                newLeft = Left;
                newRight = Right;
            }

            first = true;
            found = false;
            foreach (ICurveDisplayInterface curve in curveControl.AllCurves)
            {
                success = curve.GetMinMaxInRange(ref yMin, ref yMax);
                if (success)
                {
                    // Each range is validated against its own unit before merging.
                    ValidateRange(curveControl, curve.DataVector, ref yMin, ref yMax);
                    found = true;
                    if (first)
                    {
                        Top = yMin;
                        Bottom = yMax;
                        first = false;
                    }

                    if (yMax > yMin)
                    {
                        Top = Math.Min(Top, yMin);
                        Bottom = Math.Max(Bottom, yMax);
                    }
                    else
                    {
                        Top = Math.Max(Top, yMin);
                        Bottom = Math.Min(Bottom, yMax);
                    }
                }
            }

            // The tools receive the shared vertical range after it is taken from the curve data,
            // so that an active tool may widen it to stay in view.
            foreach (IDrawingToolInterface tool in curveControl.DisplayTools)
            {
                if (tool.ControlActive)
                    tool.GetToolRangeForScale(Left, Right, ref Top, ref Bottom);
            }

            // found was reset before the vertical pass, so a horizontal result alone does not set
            // any curve's limits.
            if (found)
            {
                foreach (ICurveDisplayInterface curve in curveControl.AllCurves)
                    success = curve.SetLimits(Left, Right, Top, Bottom);

                newTop = Top;
                newBottom = Bottom;

                curveControl.UpdateFullDisplay();
                curveControl.Refresh();
            }
        }

        /// <summary>
        /// Keeps each curve's current x limits and fits its y range to its own data there, after
        /// tool widening and ValidateRange. Null curves and curves whose GetLimits or
        /// GetMinMaxInRange fails are left unchanged, but the control is updated and refreshed in
        /// every case.
        /// </summary>
        public static void FullScale(CurveControl curveControl)
        {

            bool success = false;

            double yMin = 0; double yMax = 0;
            double Left = 0;
            double Right = 0;

            foreach (ICurveDisplayInterface curve in curveControl.AllCurves)
            {
                if (curve != null)
                {

                    // GetLimits supplies Left and Right; its vertical values are then replaced by
                    // GetMinMaxInRange.
                    success = curve.GetLimits(ref Left, ref Right, ref yMin, ref yMax);
                    if (success)
                        success = curve.GetMinMaxInRange(ref yMin, ref yMax);

                    if (success)
                    {
                        foreach (IDrawingToolInterface tool in curveControl.DisplayTools)
                        {
                            if (tool.ControlActive)
                                tool.GetToolRangeForScale(Left, Right, ref yMin, ref yMax);
                        }

                        ValidateRange(curveControl, curve.DataVector, ref yMin, ref yMax);

                        success = curve.SetLimits(Left, Right, yMin, yMax);
                    }
                }
            }

            curveControl.UpdateFullDisplay();
            curveControl.Refresh();

        }

        /// <summary>
        /// Gives all curves one merged y range built from each curve's validated in-range min and
        /// max. Left and Right, passed to the tools and to every SetLimits call, hold whatever the
        /// last GetLimits call left in them, so every curve receives those x limits.
        /// </summary>
        public static void CommonScale(CurveControl curveControl)
        {
            bool success = false;
            bool first = true;
            bool found = false;

            double yMin = 0; double yMax = 0;
            double Left = 0;
            double Right = 0;
            double Top = 0;
            double Bottom = 0;

            foreach (ICurveDisplayInterface curve in curveControl.AllCurves)
            {
                if (curve != null)
                {
                    success = curve.GetLimits(ref Left, ref Right, ref yMin, ref yMax);
                    if (success)
                    {
                        success = curve.GetMinMaxInRange(ref yMin, ref yMax);
                        ValidateRange(curveControl, curve.DataVector, ref yMin, ref yMax);
                    }

                    if (success)
                    {
                        found = true;
                        if (first)
                        {
                            Top = yMin;
                            Bottom = yMax;
                            first = false;
                        }

                        if (yMax > yMin)
                        {
                            Top = Math.Min(Top, yMin);
                            Bottom = Math.Max(Bottom, yMax);
                        }
                        else
                        {
                            Top = Math.Max(Top, yMin);
                            Bottom = Math.Min(Bottom, yMax);
                        }
                    }
                }
            }

            // Tools see the merged range once, after all curves have contributed, and this runs
            // even when no curve did.
            foreach (IDrawingToolInterface tool in curveControl.DisplayTools)
            {
                if (tool.ControlActive)
                    tool.GetToolRangeForScale(Left, Right, ref Top, ref Bottom);
            }

            if (found)
            {
                foreach (ICurveDisplayInterface curve in curveControl.AllCurves)
                    success = curve.SetLimits(Left, Right, Top, Bottom);

                curveControl.UpdateFullDisplay();
                curveControl.Refresh();
            }

        }

        /// <summary>
        /// Widens each curve's vertical range by half its span, splitting the extra room between
        /// the two ends differently per curve so the traces sit at staggered heights. It needs at
        /// least two curves, which also keeps count - 1 from being zero.
        /// </summary>
        public static void OffsetScale(CurveControl curveControl, bool ReverseOrder)
        {
            if (curveControl.AllCurves.Count > 1)
            {
                int count = curveControl.AllCurves.Count;
                double height = curveControl.Height;
                // Example with height 300 and three curves: off_spread 100, off_gap 50, off_height
                // 200. The curves get start 0 and spread 100, then 50 and 50, then 100 and 0.
                // Start plus spread stays at height / 3, so every curve widens by distance * 100 /
                // 200, half its span.
                double off_spread = height / 3.0;
                double off_gap = off_spread / (count - 1);
                double off_height = off_spread * 2.0;
                double off_start = 0;

                // Stops when the step between curves is under one unit of height, for example more
                // than 101 curves on a height of 300.
                if (off_gap < 1)
                    return;

                double top = 0;
                double bottom = 0;
                double xmin = 0;
                double xmax = 0;

                if (!ReverseOrder)
                {
                    // Normal Display Order
                    foreach (ICurveDisplayInterface curve in curveControl.AllCurves)
                    {
                        curve.GetLimits(ref xmin, ref xmax, ref top, ref bottom);
                        double distance = top - bottom;
                        // The lower end moves by off_start and the upper end by off_spread, each
                        // as a fraction of off_height.
                        bottom = bottom - (distance * off_start / off_height);
                        top = top + (distance * off_spread / off_height);
                        curve.SetLimits(xmin, xmax, top, bottom);
                        off_start += off_gap;
                        off_spread -= off_gap;
                    }
                }
                else
                {
                    // Reverse Display Order
                    if (curveControl.AllCurves.Count > 0)
                    {
                        ICurveDisplayInterface curve = null;
                        int reverse_index = curveControl.AllCurves.Count - 1;
                        // Same stepping as the normal order, but the index counts down, so the
                        // first offset goes to the last curve.
                        for (int i = 0; i < curveControl.AllCurves.Count; i++)
                        {
                            curve = curveControl.AllCurves[reverse_index];
                            curve.GetLimits(ref xmin, ref xmax, ref top, ref bottom);
                            double distance = top - bottom;
                            bottom = bottom - (distance * off_start / off_height);
                            top = top + (distance * off_spread / off_height);
                            curve.SetLimits(xmin, xmax, top, bottom);
                            off_start += off_gap;
                            off_spread -= off_gap;
                            reverse_index--;
                        }
                    }
                }

                curveControl.UpdateFullDisplay();
                curveControl.Refresh();
            }
        }

        public static void OffsetScale(CurveControl curveControl)
        {
            OffsetScale(curveControl, false);
        }

        #endregion (public) Methods

        #region (public) Methods

        /// <summary>
        /// Finds the data vector's axis of type ddtNormal and, if the control has a scale range
        /// registered for that axis's unit, lets it adjust Top and Bottom. A null vector, no such
        /// axis, or an unregistered unit leaves both values unchanged.
        /// </summary>
        public static void ValidateRange(CurveControl curveControl, IDataVector DataVector, ref double Top, ref double Bottom)
        {
            if (DataVector != null)
            {
                // Validate data vector ranges
                IVectorAxis VerticalAxis = null;
                DataVector.GetAxisByType(DataVectorInterfaces.DimensionTypes.ddtNormal, ref VerticalAxis);
                if (VerticalAxis != null)
                {
                    IScaleRange range = null;
                    if (curveControl.ScaleRanges.TryGetValue(VerticalAxis.AxisUnit, out range))
                        range.ValidateRange(ref Top, ref Bottom);
                }
            }
        }
        #endregion (public) Methods
    }
}
