// Stand-in for the XCharts plug-in (2.x-style API, namespace XCharts): a LineChart that keeps
// its x-axis labels and series values so the host can print them. Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace XCharts
{
    public enum SerieType
    {
        Line,
    }

    public enum LineType
    {
        Smooth,
        SmoothDash,
    }

    public class XAxis
    {
        public List<string> data { get; } = new List<string>();

        public int splitNumber { get; set; }

        public void ClearData()
        {
            data.Clear();
        }
    }

    public class Serie
    {
        public string name { get; set; }

        public LineType lineType { get; set; }

        public List<double> data { get; } = new List<double>();
    }

    public class Series
    {
        public List<Serie> list { get; } = new List<Serie>();

        public Serie GetSerie(int index)
        {
            return index >= 0 && index < list.Count ? list[index] : null;
        }
    }

    public class Location
    {
        public static Location defaultBottom
        {
            get { return new Location(); }
        }

        public float bottom { get; set; }
    }

    public class Legend
    {
        public bool show { get; set; }

        public Location location { get; set; } = new Location();
    }

    [PrefabWidget]
    public class LineChart : MonoBehaviour
    {
        public List<XAxis> xAxes { get; } = new List<XAxis> { new XAxis() };

        public Series series { get; } = new Series();

        public Legend legend { get; } = new Legend();

        /// <summary>Project-specific hook: maps a value to its plotted index.</summary>
        public Func<float, float> GetIndexAction { get; set; }

        /// <summary>Removes every serie and the x-axis labels.</summary>
        public void RemoveData()
        {
            series.list.Clear();
            foreach (XAxis axis in xAxes)
            {
                axis.ClearData();
            }
        }

        /// <summary>
        /// type and show are ignored here; XCharts sets the serie's type and visibility from them.
        /// </summary>
        public Serie AddSerie(SerieType type, string serieName = null, bool show = true, bool addToHead = false)
        {
            var serie = new Serie { name = serieName };
            series.list.Insert(addToHead ? 0 : series.list.Count, serie);
            return serie;
        }

        public void AddXAxisData(string category, int xAxisIndex = 0)
        {
            xAxes[xAxisIndex].data.Add(category);
        }

        /// <summary>
        /// dataName is dropped here; XCharts keeps it as the name of the data point.
        /// </summary>
        public void AddData(int serieIndex, double data, string dataName = null)
        {
            series.GetSerie(serieIndex)?.data.Add(data);
        }

        protected override void CopyWidgetState(Component source, Func<UnityEngine.Object, UnityEngine.Object> map)
        {
            var chart = (LineChart)source;
            xAxes[0].splitNumber = chart.xAxes[0].splitNumber;
            xAxes[0].data.AddRange(chart.xAxes[0].data);
            foreach (Serie s in chart.series.list)
            {
                Serie copy = AddSerie(SerieType.Line, s.name);
                copy.lineType = s.lineType;
                copy.data.AddRange(s.data);
            }
            legend.show = chart.legend.show;
            legend.location.bottom = chart.legend.location.bottom;
            GetIndexAction = chart.GetIndexAction;
        }
    }
}
