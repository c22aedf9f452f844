/*
 * Counts types and their members in C# code models and adds the totals to a MetricFactor, across a
 * whole solution, one project or one project item. Solution gathering walks projects by index,
 * reports progress for each one and skips any project whose code model isn't C#; the project and
 * item overloads skip that language check. Items are walked recursively, and code elements are
 * descended only until a type is found. Nothing in this class resets the totals, so they
 * accumulate across calls.
 */
using System;
using System.Windows.Forms;
using LineCounterAddin.Interfaces;
using EnvDTE;
using EnvDTE80;

namespace LineCounterAddin.Metrics.TypeMemberVolume
{
	public class TypeMemberVolume : LineCounterAddin.Interfaces.IMetricGatherer, LineCounterAddin.Interfaces.IAddinPlugin
	{
		DTE2 m_dte;
		MetricFactor m_factor;

		public event MetricsProgressEventHandler ProgressChanged;

		private void OnProgressChanged(int max, int cur)
		{
			if(ProgressChanged != null)
				ProgressChanged(this, new MetricsProgressEventArgs(max, cur));
		}

		public void GatherMetrics(Solution2 solution)
		{
			int numProjects = 0;
			int curProject = 0;
			Projects solProjects = solution.Projects;
			numProjects = solProjects.Count;

			for(int i = 0; i < solProjects.Count; i++)
			{
				curProject++;
				// Progress is raised before the project is processed, so with 3 projects the
				// events carry (3,1), (3,2) and (3,3).
				OnProgressChanged(numProjects, curProject);

				Project proj = solProjects.Item(i + 1); //Convert to 1-based index

				//See http://msdn.microsoft.com/library/en-us/vsintro7/html/vxgrfCodeModelLanguageConstants.asp
				//for a list of langauge constants
				if(proj.CodeModel != null && proj.CodeModel.Language == CodeModelLanguageConstants.vsCMLanguageCSharp)
				{
					GatherTMVFromProject(proj);
				}
			}
		}

		public void GatherMetrics(Project project)
		{
			GatherTMVFromProject(project);
		}

		public void GatherMetrics(ProjectItem item)
		{
			GatherTMVFromProjectItem(item);
		}

		public Form DetailsForm
		{
			get
			{
				return null;
			}
		}

		public MetricFactor MetricFactor
		{
			get
			{
				return m_factor;
			}
		}

		public string Name
		{
			get
			{
				return "TypeMemberVolume";
			}
		}

		public DTE2 ApplicationObject
		{
			set
			{
				m_dte = value;
			}
		}

		private void GatherTMVFromProject(Project project)
		{
			foreach(ProjectItem item in project.ProjectItems)
				GatherTMVFromProjectItem(item);
		}

		private void GatherTMVFromProjectItem(ProjectItem item)
		{
			if(item.FileCodeModel != null)
				GatherTMVFromCodeElements(item.FileCodeModel.CodeElements);

			// Sub-items are visited even when this item has no code model.
			foreach(ProjectItem subItem in item.ProjectItems)
				GatherTMVFromProjectItem(subItem);
		}

		private void GatherTMVFromCodeElements(CodeElements elements)
		{
			foreach(CodeElement element in elements)
			{
				CodeType type = element as CodeType;
				// Recursion stops at a type, so types nested inside it are not added to Types.
				if(type != null)
				{
					m_factor.Types++;
					m_factor.Members += type.Members.Count;
				}
				else
					GatherTMVFromCodeElements(element.Children);
			}
		}

	}
}
