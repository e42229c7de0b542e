namespace SIGEGestor.Areas.Gestor.Models
{
    /// <summary>A widget of the Gestor's dashboard: its title and its text and background colours.</summary>
    public abstract class DashboardWidget
    {
        public string Title { get; set; }
        public string FrontColor { get; set; }
        public string BackColor { get; set; }
    }

    /// <summary>A name and its value, as the widget shows it.</summary>
    public class DashboardWidgetCategory
    {
        public DashboardWidgetCategory(string name, string value)
        {
            this.name = name;
            this.value = value;
        }

        public string name { get; private set; }
        public string value { get; private set; }
    }

    /// <summary>A named series of values (one ring of a donut, one colour of a bar chart).</summary>
    public class DashboardWidgetChartSeries
    {
        public DashboardWidgetChartSeries(string name, DashboardWidgetCategory[] series)
        {
            Name = name;
            Series = series;
        }

        public string Name { get; private set; }
        public DashboardWidgetCategory[] Series { get; private set; }
    }

    /// <summary>One value on a tile.</summary>
    public class DashboardWidgetSingleCategory : DashboardWidget
    {
        public DashboardWidgetSingleCategory(string title, string value, string frontColor, string backColor)
        {
            Title = title;
            Value = value;
            FrontColor = frontColor;
            BackColor = backColor;
        }

        public string Value { get; private set; }
    }

    /// <summary>A chart of one series, each value in its colour.</summary>
    public class DashboardWidgetChart : DashboardWidget
    {
        public DashboardWidgetChart(string title, DashboardWidgetCategory[] categories, string[] colors)
        {
            Title = title;
            Categories = categories;
            Colors = colors;
        }

        public DashboardWidgetCategory[] Categories { get; private set; }
        public string[] Colors { get; private set; }
    }

    /// <summary>A chart of several series, each in its colour.</summary>
    public class DashboardWidgetChartMultiSeries : DashboardWidget
    {
        public DashboardWidgetChartMultiSeries(string title, DashboardWidgetChartSeries[] series, string[] colors = null)
        {
            Title = title;
            Series = series;
            Colors = colors ?? new string[0];
        }

        public DashboardWidgetChartSeries[] Series { get; private set; }
        public string[] Colors { get; private set; }
    }

    /// <summary>A list of names and values.</summary>
    public class DashboardWidgetCategoryList : DashboardWidget
    {
        public DashboardWidgetCategoryList(string title, DashboardWidgetCategory[] categories, string frontColor, string backColor)
        {
            Title = title;
            Categories = categories;
            FrontColor = frontColor;
            BackColor = backColor;
        }

        public DashboardWidgetCategory[] Categories { get; private set; }
    }

    /// <summary>Today's meals: the total booked, eaten and not eaten (RefeicoesSeries), and per dish the booked and eaten.</summary>
    public class DashboardWidgetRefeicoesEPrato : DashboardWidget
    {
        public int RefeicoesMarcadas { get; set; }
        public DashboardWidgetCategory[] RefeicoesSeries { get; set; }
        public DashboardWidgetChartSeries[] PratoSeriesCollection { get; set; }
        public string[] Colors { get; set; }
    }
}
