// Stands in for Visual Studio and for the add-in that hosts the metric.
using System;
using System.Linq;
using EnvDTE;
using EnvDTE80;
using LineCounterAddin.Interfaces;
using Moq;

class VisualStudio
{
	static void Main(string[] args)
	{
		var projects = new Mock<Projects>();
		projects.Setup(p => p.Count).Returns(args.Length);
		// Only an integer index is taken here, cast and read as 1-based; the EnvDTE collection
		// also accepts a project name, which in this stub fails the cast.
		projects.Setup(p => p.Item(It.IsAny<object>())).Returns((object i) => MakeProject(args[(int)i - 1]));

		IMetricGatherer gatherer = new LineCounterAddin.Metrics.TypeMemberVolume.TypeMemberVolume();
		gatherer.ProgressChanged += (sender, e) => Console.WriteLine("Project {0} of {1}", e.Current, e.Max);
		gatherer.GatherMetrics(Mock.Of<Solution2>(s => s.Projects == projects.Object));
		Console.WriteLine("{0} types, {1} members", gatherer.MetricFactor.Types, gatherer.MetricFactor.Members);
	}

	static Project MakeProject(string arg)
	{
		if(arg == "-")
			return new Mock<Project>().Object;
		string[] parts = arg.Split(':');
		string language = parts[0] == "cs" ? CodeModelLanguageConstants.vsCMLanguageCSharp : parts[0];
		CodeElement[] types = parts[1].Split(',').Select(count =>
		{
			var type = new Mock<CodeElement>();
			type.As<CodeType>().Setup(t => t.Members.Count).Returns(int.Parse(count));
			return type.Object;
		}).ToArray();

		var ns = Mock.Of<CodeElement>(e => e.Children == Mock.Of<CodeElements>(l => l.GetEnumerator() == types.GetEnumerator()));
		var file = Mock.Of<ProjectItem>(f => f.FileCodeModel.CodeElements == Mock.Of<CodeElements>(l => l.GetEnumerator() == new[] { ns }.GetEnumerator())
			&& f.ProjectItems == Items());
		return Mock.Of<Project>(p => p.CodeModel.Language == language && p.ProjectItems == Items(file));
	}

	static ProjectItems Items(params ProjectItem[] items)
	{
		return Mock.Of<ProjectItems>(l => l.GetEnumerator() == items.GetEnumerator());
	}
}
