using System.Collections.ObjectModel;

namespace Syncfusion.WinForms.SmithChart
{
    /// <summary>
    /// Represents the series of a smith chart; the chart follows its changes through <see cref="ObservableCollection{T}.CollectionChanged"/>.
    /// </summary>
    public class ChartSeriesCollection : ObservableCollection<ChartSeries>
    {
    }
}
