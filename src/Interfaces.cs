/*
 * Declares the contract for a metric gatherer: it scans a Visual Studio solution, raises progress
 * events carrying a maximum and a current count, and exposes type and member totals.
 */
using System;
using EnvDTE80;

namespace LineCounterAddin.Interfaces
{
	public delegate void MetricsProgressEventHandler(object sender, MetricsProgressEventArgs e);

	public class MetricsProgressEventArgs : EventArgs
	{
		public readonly int Max;
		public readonly int Current;

		public MetricsProgressEventArgs(int max, int cur)
		{
			Max = max;
			Current = cur;
		}
	}

	public struct MetricFactor
	{
		public int Types;
		public int Members;
	}

	public interface IAddinPlugin
	{
	}

	public interface IMetricGatherer
	{
		event MetricsProgressEventHandler ProgressChanged;
		void GatherMetrics(Solution2 solution);
		MetricFactor MetricFactor { get; }
	}
}
