/*
 * Helpers for the dashboard views: one builds unique element ids, and two overloads tell whether a
 * widget's data holds only zeros.
 */
using SIGEGestor.Areas.Gestor.Models;
using System;
using System.Collections.Generic;

namespace SIGEGestor.Areas.Gestor
{
    public class DashboardFunctions
    {
        public static string GenerateId(string prefix)
        {
            // The N format writes the Guid as 32 hex digits with no hyphens, so the id is the
            // prefix, an underscore and those 32 characters.
            return string.Format("{0}_{1:N}", prefix, Guid.NewGuid());
        }

        public static bool IsEmptySeries(IEnumerable<DashboardWidgetCategory> series)
        {
            foreach (var series2 in series)
            {
                // Values are compared as text, so only the exact string "0" counts as zero; an
                // empty sequence returns true.
                if (series2.value != "0")
                    return false;
            }
            return true;
        }

        public static bool IsEmptySeries(IEnumerable<DashboardWidgetChartSeries> series)
        {
            foreach (var series2 in series)
            {
                foreach (var widgetCategory in series2.Series)
                {
                    if (widgetCategory.value != "0")
                        return false;
                }
            }

            return true;
        }
    }
}
