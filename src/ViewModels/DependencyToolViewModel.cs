/*
 * Loads a module's declarations on a worker task and turns each into a result line. A line is
 * flagged when a matching linked module's build output is a real dependency, and is resolved
 * through a command-prompt "where" lookup to a path, which is marked internal when it lies inside
 * a workspace prerequisite. Lines go through a Progress instance that appends them to Items.
 * Header properties and Status are set before the work starts. Status shows an error message when
 * a lookup throws, and ProgressVisibility is hidden again when the work finishes or a lookup
 * fails.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

using QuavaNex.VisualStudio.Common.Foundation;
using QuavaNex.VisualStudio.Common.Infrastructure.CommandLine;

using QuavaNex.VisualStudio.IDE.Application.Shell.DataModels;
using QuavaNex.VisualStudio.IDE.Business.Shell.Model;

namespace QuavaNex.VisualStudio.IDE.Application.Shell.ViewModels
{
	public class DependencyToolViewModel : ObservableObject
    {
		private readonly CommandPromptClientFactory _commandPromptClientFactory;

	    private string _workspace;
	    private string _framework;
	    private string _module;
	    private string _architecture;

	    private readonly ObservableCollection<LineDataModel> _items;
		private readonly IProgress<LineDataModel> _progress;
		
		private Visibility _progressVisibility;
	    private string _status;

		public DependencyToolViewModel(CommandPromptClientFactory commandPromptClientFactory)
		{
			if (commandPromptClientFactory == null)
			{
				throw new ArgumentNullException("commandPromptClientFactory");
			}

			_commandPromptClientFactory = commandPromptClientFactory;

		    _items = new ObservableCollection<LineDataModel>();
			// Progress posts each report to the synchronization context captured here, so when
			// built on the UI thread the collection is only changed there despite the parallel
			// loop.
			_progress = new Progress<LineDataModel>(item =>
			{
				_items.Add(item);
			});
		}

		public async Task ReadDependenciesAsync(ModuleBase module, string architecture, CancellationTokenSource tokenSource)
		{
			if (module == null)
			{
				throw new ArgumentNullException("module");
			}

			if (architecture == null)
			{
				throw new ArgumentNullException("architecture");
			}

			if (tokenSource == null)
			{
				throw new ArgumentNullException("tokenSource");
			}

		    // Cleared on the calling thread before the worker starts, so the list shows only the
		    // new module's lines.
		    Items.Clear();

			ProgressVisibility = Visibility.Visible;
			Status = "Loading dependencies";

			Workspace = module.Framework.Workspace.Name;
			Framework = module.Framework.Name;
			Module = module.Name;
			Architecture = architecture;

			// StartNew moves the lookups off the calling thread; awaiting it passes any exception
			// from the loop to the caller, including the OperationCanceledException from
			// cancellation.
			await Task.Factory.StartNew(() =>
			{
                string[] declarations;

				// Each of the three lookups is materialised once into an array; a failure in any
				// of them puts its message in Status and ends the work before any line is
				// reported.
				try
				{
					declarations = module.GetDeclarations(architecture).ToArray();
				}
				catch (Exception ex)
				{
					ProgressVisibility = Visibility.Hidden;
					Status = ex.Message;

					return;
				}

                ModuleBase[] linkedModules;

                try
                {
                    linkedModules = module.GetLinkedModules(architecture).ToArray();
                }
                catch (Exception ex)
                {
                    ProgressVisibility = Visibility.Hidden;
                    Status = ex.Message;

                    return;
                }

                string[] realDependencies;

                try
                {
                    realDependencies = module.GetDependencies(architecture).ToArray();
                }
                catch (Exception ex)
                {
                    ProgressVisibility = Visibility.Hidden;
                    Status = ex.Message;

                    return;
                }

                var prerequisites = module.Framework.Workspace.GetPrerequisites(architecture);

				var options = new ParallelOptions
				{
					CancellationToken = tokenSource.Token
				};

				// Declarations run in parallel, so lines may arrive out of declaration order;
				// ParallelOptions checks the token between iterations.
				Parallel.ForEach(declarations, options, (d) =>
				{
					var line = new LineDataModel
					{
						Declaration = d
					};

					// Matches the declaration against linked module names without extension,
					// ignoring case; an unmatched declaration is reported with only Declaration
					// set.
					var selected = linkedModules.FirstOrDefault(m => String.Equals(d, m.NameWithoutExtension, StringComparison.OrdinalIgnoreCase));

					if (selected != null)
					{
					    var file = selected.GetBuildOutput(architecture);
                        // IsMatch is true when the build output's file name appears among the
                        // module's real dependencies, ignoring case.
                        line.IsMatch = realDependencies.Contains(file.Name, StringComparer.OrdinalIgnoreCase);

						// Each matched declaration gets a new prompt client, and Result blocks
						// this worker thread until the lookup returns.
						var info = new CommandPromptInfo(String.Format("where \"{0}\"", file.Name));
						var found = _commandPromptClientFactory.GetNew().RunAsync(info).Result;

						if (found.Activity != null)
						{
						    // Only the first output line becomes Path; for output
						    // "C:\a\x.dll\r\nC:\b\x.dll\r\n" Path is "C:\a\x.dll", and output
						    // without a line break leaves Path null and IsInternal false.
						    var endOfLine = found.Activity.IndexOf(Environment.NewLine);

                            if (endOfLine > -1)
                            {
                                line.Path = found.Activity.Substring(0, endOfLine);

                                // IsInternal is true when the resolved path starts with any
                                // prerequisite directory, ignoring case.
                                line.IsInternal = prerequisites.Any(p => line.Path.StartsWith(p, StringComparison.OrdinalIgnoreCase));
                            }
						}
					}

					_progress.Report(line);

					// Checked after reporting, so a line finished as cancellation arrives is still
					// added before the loop stops.
					options.CancellationToken.ThrowIfCancellationRequested();
				});

				// Reached only when the loop completes without cancellation; the empty Status then
				// replaces the loading message.
				ProgressVisibility = Visibility.Hidden;
				Status = "";
			});
		}

		public string Workspace
		{
			get { return _workspace; }
		    // The header setters are private and raise change notifications so bound views show
		    // which module and architecture are listed.
		    private set
		    {
			    _workspace = value;

			    RaisePropertyChanged("Workspace");
		    }
	    }

		public string Framework
		{
			get { return _framework; }
		    private set
		    {
			    _framework = value;

			    RaisePropertyChanged("Framework");
		    }
	    }

		public string Module
		{
			get { return _module; }
		    private set
		    {
			    _module = value;

			    RaisePropertyChanged("Module");
		    }
	    }

		public string Architecture
		{
			get { return _architecture; }
		    private set
		    {
			    _architecture = value;

			    RaisePropertyChanged("Architecture");
		    }
	    }

		/// <summary>
		/// Exposed as IList but backed by the ObservableCollection, so bound views see both the
		/// Clear and each added line.
		/// </summary>
		public IList<LineDataModel> Items
		{
			get { return _items; }
		}

		public Visibility ProgressVisibility
		{
			get { return _progressVisibility; }
			private set
			{
				_progressVisibility = value;

				RaisePropertyChanged("ProgressVisibility");
			}
		}

		public string Status
		{
			get { return _status; }
			private set
			{
				_status = value;

				RaisePropertyChanged("Status");
			}
		}
	}
}
