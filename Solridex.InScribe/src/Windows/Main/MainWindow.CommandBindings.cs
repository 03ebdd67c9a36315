/*
 * Builds the Benchmark associate lookups and the routed-command bindings for the main window.
 * Benchmark searches and credential checks log in through BenchmarkKbLibrary with the user's own
 * endpoint and credentials, falling back to SettingsSubsystem defaults where a setting is null.
 * The carbon-copy factories wrap those lookups in ICommand objects, and each outcome ends up as
 * AssociateDetailsViewModel.StatusMessage. Every CreateCommandBinding overload funnels into the
 * base overload, which adds one CommandBinding to the window. The generic overloads call the
 * mediator's Produce per execution, and the operation overloads wrap the handler between
 * StartOperationAsync and CompleteOperationAsync.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Security;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls.Ribbon;
using System.Windows.Input;
using System.Windows.Threading;
using System.Windows.Markup;
using Solridex.BenchmarkKb;
using Solridex.Core;
using Solridex.DataFlow;
using Solridex.Editor.Common;
using Solridex.Editor.TelerikEx;
using Solridex.InScribe.ServiceProxy;
using Solridex.InScribe.Subsystems.Analytics;
using Solridex.InScribe.Subsystems.AudioPlayer;
using Solridex.InScribe.Subsystems.AutoText;
using Solridex.InScribe.Subsystems.ConnectionSettings;
using Solridex.InScribe.Subsystems.Database;
using Solridex.InScribe.Subsystems.Database.Entities;
using Solridex.InScribe.Subsystems.FootPedal;
using Solridex.InScribe.Subsystems.HotKeys;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.Subsystems.Jump;
using Solridex.InScribe.Subsystems.Operation;
using Solridex.InScribe.Subsystems.Session;
using Solridex.InScribe.Subsystems.Settings;
using Solridex.InScribe.Subsystems.Settings.Entities;
using Solridex.InScribe.Subsystems.Transfer;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.Associates;
using Solridex.InScribe.Windows.Options;
using Solridex.InScribe.XmlSerializers;
using Solridex.Model.HeaderConfiguration;
using Solridex.ShadowSync.Model;
using Solridex.WpfPatterns.CommandMediators;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Configuration.Json;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Microsoft.Win32;
using Nuance.Him.Environment.Client;
using System.IO;
using Microsoft.Web.WebView2.Core;
using HtmlAgilityPack;
using Newtonsoft.Json.Linq;
using Solridex.Encryption;

namespace Solridex.InScribe.Windows.Main
{
	// <summary>
	// Interaction logic for MainWindow.xaml
	// </summary>

	public partial class MainWindow: RibbonWindow, IAudioPlayerSubsystemSink, IConnectionSettingsSubsystemSink, IEditorSink, IAutoTextListener, IFootPedalSubsystemSink, IHotKeySubsystemSink, IJobSubsystemSink, IJumpSubsystemSink, IOperationSubsystemSink, ISessionSubsystemSink, ISettingsSubsystemSink, ITransferSubsystemSink
	{

		/// <summary>
		/// Runs one paged associate search against Benchmark: it normalises the criteria, logs in
		/// to get a session key, then searches with that key. Results are turned into associate
		/// view models through DatabaseSubsystem, and each greeting is updated to the requested
		/// punctuation.
		/// </summary>
		private async Task<List<AssociateViewModel>> SearchBenchmarkAssociatesAsync(AssociateSearchCriteriaViewModel associateSearchCriteriaViewModel, Solridex.InScribe.Subsystems.Settings.Entities.User userSettings, CancellationToken cancellationToken)
		{
			traceSource.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "SearchBenchmarkAssociatesAsync");
			try
			{
				// The ten-second timer source is linked with the caller's token, so the login and
				// search stop at whichever comes first: the caller cancelling or ten seconds
				// passing.
				var linkedCancellationTokenSource = new CancellationTokenSource(TimeSpan.FromSeconds(10));
				var linkedCancellationToken = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, linkedCancellationTokenSource.Token);

				// Blank or whitespace-only criteria become null, so unused filters reach
				// AssociateSearchAsync as null rather than as empty strings.
				var lastName = string.IsNullOrWhiteSpace(associateSearchCriteriaViewModel.LastName) ? default : associateSearchCriteriaViewModel.LastName;
				var firstName = string.IsNullOrWhiteSpace(associateSearchCriteriaViewModel.FirstName) ? default : associateSearchCriteriaViewModel.FirstName;
				var specialty = string.IsNullOrWhiteSpace(associateSearchCriteriaViewModel.Specialty) ? default : associateSearchCriteriaViewModel.Specialty;
				var city = string.IsNullOrWhiteSpace(associateSearchCriteriaViewModel.City) ? default : associateSearchCriteriaViewModel.City;
				var state = string.IsNullOrWhiteSpace(associateSearchCriteriaViewModel.State) ? default : associateSearchCriteriaViewModel.State;
				var zipCode = string.IsNullOrWhiteSpace(associateSearchCriteriaViewModel.ZipCode) ? default : associateSearchCriteriaViewModel.ZipCode;
				// PageIndex is zero-based and counted in whole pages: PageIndex 2 with PageSize 25
				// gives startRecord 50, and 25 records are requested.
				var startRecord = associateSearchCriteriaViewModel.PageIndex * associateSearchCriteriaViewModel.PageSize;
				var numberOfRecords = associateSearchCriteriaViewModel.PageSize;
				// A null PunctuateGreeting counts as false.
				bool punctuateGreeting = associateSearchCriteriaViewModel.PunctuateGreeting.GetValueOrDefault();

				// The user's own endpoint wins; the SettingsSubsystem address is used only when
				// the user setting is null.
				var benchmarkLibrary = new BenchmarkKbLibrary(userSettings.BenchmarkEndpointAddress ?? SettingsSubsystem.GetBenchmarkEndpointAddress());

				// SiteID and SiteKey take precedence over UserName and Password. The ?? fallback
				// reacts only to null, so an empty SiteID is still used as the user name.
				var benchmarkUserName = userSettings.BenchmarkSiteID ?? userSettings.BenchmarkUserName;
				var benchmarkPassword = userSettings.BenchmarkSiteKey ?? userSettings.BenchmarkPassword;

				string benchmarkSessionKey;
				// The login sends the user's credentials together with the integrator ID and
				// password from SettingsSubsystem, and shares the linked token with the search
				// below.
				benchmarkSessionKey = await benchmarkLibrary.LoginAsync(benchmarkUserName, benchmarkPassword, SettingsSubsystem.GetBenchmarkKBIntegratorID(), SettingsSubsystem.GetBenchmarkKBIntegratorPassword(), linkedCancellationToken.Token);

				var physicians = await benchmarkLibrary.AssociateSearchAsync(benchmarkSessionKey, startRecord, numberOfRecords, lastName, firstName, specialty, city, state, zipCode, linkedCancellationToken.Token);
				// A null result is passed on as null, not as an empty list, so callers must check
				// for both.
				if (physicians != null)
				{
					// The physicians are first materialised and converted by
					// DatabaseSubsystem.Create, and only then wrapped as view models with
					// AssociateCreationType.Normal.
					var associates = ViewModelFactory.CreateAssociateViewModels(DatabaseSubsystem.Create(physicians.ToList()), AssociateCreationType.Normal, DatabaseSubsystem).ToList();
					associates.ForEach(i => i.UpdateGreeting(punctuateGreeting));
					return associates;
				}
				else
				{
					return null;
				}
			}
			catch (Exception)
			{
				// Any failure in the try block becomes a BenchmarkKBException with this fixed
				// message and no inner exception. This includes login errors, search errors,
				// caller cancellation and the ten-second timeout.
				throw new BenchmarkKBException("Unable to search Benchmark Associates");
			}
			finally
			{
				// The Stop event is traced on every exit path, so it pairs with the Start event
				// above even when the exception is thrown.
				traceSource.TraceEvent(System.Diagnostics.TraceEventType.Stop, 0);
			}
		}

		/// <summary>
		/// Resolves the user name, password and endpoint with the same precedence that
		/// SearchBenchmarkAssociatesAsync uses, then delegates to the overload below.
		/// </summary>
		private async Task<bool> AreBenchmarkCredentialsValidAsync(Solridex.InScribe.Subsystems.Settings.Entities.User userSettings, CancellationToken cancellationToken)
		{
			var benchmarkUserName = userSettings.BenchmarkSiteID ?? userSettings.BenchmarkUserName;
			var benchmarkPassword = userSettings.BenchmarkSiteKey ?? userSettings.BenchmarkPassword;
			var benchmarkEndpointAddress = userSettings.BenchmarkEndpointAddress ?? SettingsSubsystem.GetBenchmarkEndpointAddress();

			return await AreBenchmarkCredentialsValidAsync(benchmarkUserName, benchmarkPassword, benchmarkEndpointAddress, cancellationToken);
		}

		/// <summary>
		/// Reports whether a Benchmark login succeeds with the given credentials. This overload
		/// never throws: missing credentials, a null session key, cancellation and any login error
		/// all produce false.
		/// </summary>
		private async Task<bool> AreBenchmarkCredentialsValidAsync(string benchmarkUserName, SecureString benchmarkPassword, Uri benchmarkEndpointAddress, CancellationToken cancellationToken)
		{
			traceSource.TraceEvent(System.Diagnostics.TraceEventType.Start, 0, "AreBenchmarkCredentialsValidAsync");
			try
			{
				// A blank user name or a null or zero-length password is rejected before any
				// network call is made.
				if (string.IsNullOrWhiteSpace(benchmarkUserName) || benchmarkPassword == null || benchmarkPassword.Length == 0)
				{
					return false;
				}

				var benchmarkLibrary = new BenchmarkKbLibrary(benchmarkEndpointAddress);

				var benchmarkSessionKey = await benchmarkLibrary.LoginAsync(benchmarkUserName, benchmarkPassword, SettingsSubsystem.GetBenchmarkKBIntegratorID(), SettingsSubsystem.GetBenchmarkKBIntegratorPassword(), cancellationToken);
				// A null key is turned into an exception so that the shared catch below returns
				// false for it.
				if (benchmarkSessionKey == null)
				{
					throw new InvalidOperationException("Invalid Benchmark Session Key");
				}

				// The feature use is recorded only after a successful login. An exception thrown
				// here would also turn the result into false.
				AnalyticsSubsystem.TrackFeatureUse(FeatureEventKeys.BenchmarkKBHasCredentials);

				return true;
			}
			catch
			{
				// The exception is discarded, so a caller cannot tell a rejected login from a
				// network failure or a cancellation.
				return false;
			}
			finally
			{
				traceSource.TraceEvent(System.Diagnostics.TraceEventType.Stop, 0);
			}
		}

		/// <summary>
		/// Decrypts the dictionary embedded in this assembly into the file at
		/// stedmansDictionaryFile. FileMode.Create replaces any file already at that path. The
		/// cancellationToken is not passed to the decryption call.
		/// </summary>
		private async Task CreateStedmansDictionaryAsync(string stedmansDictionaryFile, CancellationToken cancellationToken)
		{
			byte[] Iv = new byte[16];
			byte[] EntropyKey = new byte[16];
			byte[] Salt = new byte[16];

			string encryptedFilename = "Solridex.InScribe.Stedmans.enc";
			Assembly myAssembly = GetType().Assembly;

			// The resource is looked up by its full manifest name in the assembly that defines
			// MainWindow.
			using (Stream encryptedStream = myAssembly.GetManifestResourceStream(encryptedFilename))
			using (var decrptedStream = new FileStream(stedmansDictionaryFile, FileMode.Create, FileAccess.Write))
			{
				await EncryptionFactory.DecryptAsync(encryptedStream, decrptedStream, EntropyKey, Iv, Salt);
			}
		}

		/// <summary>
		/// Returns the active job's token. If JobSubsystem is null, it returns a token that is
		/// already cancelled, so work started before the subsystem exists stops at once instead of
		/// running unbounded.
		/// </summary>
		private System.Threading.CancellationToken GetJobCancellationToken()
		{
			if (JobSubsystem == null)
			{
				return new CancellationToken(true);
			}
			else
			{
				return JobSubsystem.ActiveJobCancellationToken;
			}
		}

		/// <summary>
		/// This is the session-level counterpart of GetJobCancellationToken: a missing
		/// SessionSubsystem yields an already cancelled token.
		/// </summary>
		private System.Threading.CancellationToken GetSessionCancellationToken()
		{
			if (SessionSubsystem == null)
			{
				return new CancellationToken(true);
			}
			else
			{
				return SessionSubsystem.ActiveSessionCancellationToken;
			}
		}

		/// <summary>
		/// Creates a command that looks up the current associate again by its Code and replaces it
		/// with the first match. The lookup goes through SearchAssociatesAsync with a single page
		/// of up to 100 results under the job token.
		/// </summary>
		private ICommand CreateCarbonCopySearchByIdCommand(AssociateDetailsViewModel associateDetailsViewModel, Subsystems.Session.Session session, Subsystems.Database.Entities.Client clientEntity, Solridex.InScribe.Subsystems.Settings.Entities.User userSettings, CancellationToken jobCancellationToken)
		{
			Func<Task> searchByIdFunction = async () =>
			{
				try
				{
					var code = associateDetailsViewModel.CurrentAssociate.Code;
					bool punctuateGreeting = associateDetailsViewModel.AssociateSettings.PunctuateGreeting.GetValueOrDefault();
					// The associate's Code fills the first criterion and all other filters are
					// default, at page 0 with size 100.
					var associateSearchCriteriaViewModel = CreateAssociateSearchCriteriaViewModel(code, default, default, default, default, default, default, default, punctuateGreeting, 0, 100);
					var associateSearchViewModel = CreateAssociateSearchViewModel(associateSearchCriteriaViewModel, session, clientEntity, userSettings, jobCancellationToken);
					await SearchAssociatesAsync(associateSearchViewModel, session, clientEntity, userSettings, false, jobCancellationToken);
					// Only the first result is used, even when the code matches several
					// associates.
					var selectedAssociate = associateSearchViewModel.ClientSearchResults.FirstOrDefault();
					if (selectedAssociate != null)
					{
						// UpdateAssociateFlags receives the outgoing associate before it is
						// replaced, so whatever it takes from that associate is applied to the new
						// one.
						selectedAssociate.UpdateAssociateFlags(associateDetailsViewModel.CurrentAssociate);
						associateDetailsViewModel.CurrentAssociate = selectedAssociate;
						associateDetailsViewModel.StatusMessage = "Associate Loaded.";
					}
					else
					{
						associateDetailsViewModel.StatusMessage = "Associate not found.";
					}
				}
				catch (OperationCanceledException)
				{
					traceSource.TraceEvent(TraceEventType.Warning, 0, $"searchByIdFunction was cancelled.");
					// On cancellation the status is cleared to null rather than set to a message.
					associateDetailsViewModel.StatusMessage = null;
				}
				catch (BenchmarkKBException ex)
				{
					traceSource.TraceEvent(TraceEventType.Warning, 0, $"AssociateSearchById Failed: {ex}");
					// BenchmarkKBException messages, such as the fixed search-failure text, are
					// shown to the user as they are. Any other exception gets the generic text
					// below.
					associateDetailsViewModel.StatusMessage = ex.Message;
				}
				catch (Exception ex)
				{
					traceSource.TraceEvent(TraceEventType.Warning, 0, $"AssociateSearchById Failed: {ex}");
					associateDetailsViewModel.StatusMessage = "Associate search failed.";
				}
			};

			return new ActionCommand(i => searchByIdFunction());
		}

		/// <summary>
		/// Creates a command that opens an associate search dialog with empty criteria and loads
		/// the associate the user picks. The work can be stopped by cancelling either the job token
		/// or the associate-details token.
		/// </summary>
		private ICommand CreateCarbonCopySearchByNameCommand(AssociateDetailsViewModel associateDetailsViewModel, Subsystems.Session.Session session, Subsystems.Database.Entities.Client clientEntity, Solridex.InScribe.Subsystems.Settings.Entities.User userSettings, CancellationToken jobCancellationToken, CancellationToken associateDetailsCancellationToken)
		{
			Func<Task> searchByNameFunction = async () =>
			{
				try
				{
					// The linked source combines both tokens, so cancelling either one cancels the
					// dialog and the search.
					var cancellationToken = CancellationTokenSource.CreateLinkedTokenSource(jobCancellationToken, associateDetailsCancellationToken).Token;
					bool punctuateGreeting = associateDetailsViewModel.AssociateSettings.PunctuateGreeting.GetValueOrDefault();
					var associateSearchCriteriaViewModel = CreateAssociateSearchCriteriaViewModel(default, default, default, default, default, default, default, default, punctuateGreeting, 0, 100);
					var associateSearchViewModel = CreateAssociateSearchViewModel(associateSearchCriteriaViewModel, session, clientEntity, userSettings, cancellationToken);

					var ownedWindows = OwnedWindows;
					// The first owned AssociateDetailsWindow, or null when there is none, is
					// handed to AskForAssociateAsync along with the search view model.
					var associateDetailsWindow = ownedWindows.OfType<AssociateDetailsWindow>().FirstOrDefault();
					var selectedAssociate = await AskForAssociateAsync(associateSearchViewModel, true, true, associateDetailsWindow, cancellationToken);
					if (selectedAssociate == null)
					{
						// A null selection, whether nothing was found or nothing was chosen,
						// leaves CurrentAssociate unchanged and only sets the status.
						associateDetailsViewModel.StatusMessage = "Associate Not Found.";
						return;
					}

					selectedAssociate.UpdateAssociateFlags(associateDetailsViewModel.CurrentAssociate);
					associateDetailsViewModel.CurrentAssociate = selectedAssociate;
					associateDetailsViewModel.StatusMessage = "Associate Loaded.";
				}
				catch (OperationCanceledException)
				{
					traceSource.TraceEvent(TraceEventType.Warning, 0, $"SearchByNameFunction was cancelled.");
					associateDetailsViewModel.StatusMessage = null;
				}
				catch (Exception ex)
				{
					traceSource.TraceEvent(TraceEventType.Warning, 0, $"AssociateSearchByName Failed: {ex}");
					associateDetailsViewModel.StatusMessage = "Associate search failed.";
				}
			};

			return new ActionCommand(i => searchByNameFunction());
		}

		/// <summary>
		/// Creates a command that turns the current associate into a 'To Whom It May Concern'
		/// contact. A Yes/No dialog decides whether the existing demographic fields are kept.
		/// </summary>
		private ICommand CreateCarbonCopyTWIMCCommand(AssociateDetailsViewModel associateDetailsViewModel)
		{
			Action generateTWIMCFunction = () =>
			{
				try
				{
					var selectedAssociate = ViewModelFactory.CreateTWIMCAssociateViewModel(false);

					// MessageBox.Show blocks until the user answers. Only Yes is tested, so No and
					// a dismissed dialog both take the keep-demographics branch.
					var result = MessageBox.Show("Would you like to clear out all demographic fields when generating the TWIMC contact?", "Clear Demographics", MessageBoxButton.YesNo, MessageBoxImage.Question);
					if (result == MessageBoxResult.Yes)
					{
						// On Yes, the whole associate is replaced by the freshly created TWIMC
						// view model, after UpdateAssociateFlags has been given the outgoing one.
						selectedAssociate.UpdateAssociateFlags(associateDetailsViewModel.CurrentAssociate);
						associateDetailsViewModel.CurrentAssociate = selectedAssociate;
					}
					else
					{
						// On No, the existing demographics stay, but Id is cleared and Code and
						// Greeting are copied from the TWIMC view model.
						associateDetailsViewModel.CurrentAssociate.Id = null;
						associateDetailsViewModel.CurrentAssociate.Code = selectedAssociate.Code;
						associateDetailsViewModel.CurrentAssociate.Greeting = selectedAssociate.Greeting;
					}
				}
				catch (OperationCanceledException)
				{
					traceSource.TraceEvent(TraceEventType.Warning, 0, $"GenerateTWIMCAssociate was cancelled.");
					associateDetailsViewModel.StatusMessage = null;
				}
				catch (Exception ex)
				{
					traceSource.TraceEvent(TraceEventType.Error, 0, $"generateTWIMC Failed: {ex}");
					associateDetailsViewModel.StatusMessage = "Unable to generate 'To Whom It May Concern' associate.";
				}
			};

			return new ActionCommand(i => generateTWIMCFunction());
		}

		/// <summary>
		/// Adds a CommandBinding for routedCommand to this window. The mediator decides CanExecute,
		/// and func runs on Executed, with logging around both and exceptions contained.
		/// </summary>
		private void CreateCommandBinding(RoutedCommand routedCommand, ICommandMediator commandMediator, Func<ExecutedRoutedEventArgs, Task> func)
		{
			string routedCommandName = routedCommand.Name;

			// An exception thrown by the mediator disables the command instead of propagating out
			// of WPF's CanExecute query.
			CanExecuteRoutedEventHandler canExecuteHandler = (sender, e) =>
			{
				try
				{
					commandMediator.OnCanExecute(e);
				}
				catch (Exception ex)
				{
					traceSource.TraceEvent(TraceEventType.Start, 0, $"MainWindow CanExecuteRoutedEventHandler for {routedCommandName} had an error: {ex}");
					e.CanExecute = false;
				}
			};

			// Executed handlers cannot return a Task, so the async lambda is awaited only inside
			// itself. Every exception from func must therefore be caught here.
			ExecutedRoutedEventHandler executedHandler = async (sender, e) =>
			{
				traceSource.TraceEvent(TraceEventType.Start, 0, $"MainWindow ExecutedRoutedEventHandler for {routedCommandName}");
				try
				{
					// An OperationCanceledException is logged as a warning and any other exception
					// as an error. Neither is rethrown, and the Stop trace always follows.
					await func(e);
				}
				catch (OperationCanceledException)
				{
					traceSource.TraceEvent(TraceEventType.Warning, 0, $"{routedCommandName} was cancelled.");
				}
				catch (Exception ex)
				{
					traceSource.TraceEvent(TraceEventType.Error, 0, $"Exception in {routedCommandName}: {ex}");
				}
				finally
				{
					traceSource.TraceEvent(TraceEventType.Stop, 0);
				}
			};

			// Each call adds one more binding to the window's CommandBindings; nothing here
			// removes an earlier binding for the same command.
			CommandBindings.Add(new CommandBinding(routedCommand, executedHandler, canExecuteHandler));
		}

		/// <summary>
		/// Adapts a producing mediator to the base overload: Produce is called on each execution
		/// and its result is passed to func. If Produce throws, the exception reaches the base
		/// handler's error logging.
		/// </summary>
		private void CreateCommandBinding<T>(RoutedCommand routedCommand, IProductionCommandMediator<T> commandMediator, Func<T, ExecutedRoutedEventArgs, Task> func) where T: class
		{
			CreateCommandBinding(routedCommand,
				commandMediator,
				e =>
				{
					var commands = commandMediator.Produce();
					return func(commands, e);
				});
		}

		/// <summary>
		/// The two-type version: Produce returns a tuple whose Item1 and Item2 become func's first
		/// two arguments.
		/// </summary>
		private void CreateCommandBinding<T1, T2>(RoutedCommand routedCommand, IProductionCommandMediator<T1, T2> commandMediator, Func<T1, T2, ExecutedRoutedEventArgs, Task> func) where T1: class where T2 : class
		{
			CreateCommandBinding(routedCommand,
				commandMediator,
				e =>
				{
					var commands = commandMediator.Produce();
					return func(commands.Item1, commands.Item2, e);
				});
		}

		/// <summary>
		/// The three-type version: Item1 to Item3 from Produce are passed to func in order.
		/// </summary>
		private void CreateCommandBinding<T1, T2, T3>(RoutedCommand routedCommand, IProductionCommandMediator<T1, T2, T3> commandMediator, Func<T1, T2, T3, ExecutedRoutedEventArgs, Task> func) where T1 : class where T2 : class where T3: class
		{
			CreateCommandBinding(routedCommand,
				commandMediator,
				e =>
				{
					var commands = commandMediator.Produce();
					return func(commands.Item1, commands.Item2, commands.Item3, e);
				});
		}

		/// <summary>
		/// The four-type version: Item1 to Item4 from Produce are passed to func in order.
		/// </summary>
		private void CreateCommandBinding<T1, T2, T3, T4>(RoutedCommand routedCommand, IProductionCommandMediator<T1, T2, T3, T4> commandMediator, Func<T1, T2, T3, T4, ExecutedRoutedEventArgs, Task> func) where T1 : class where T2 : class where T3 : class where T4: class
		{
			CreateCommandBinding(routedCommand,
				commandMediator,
				e =>
				{
					var commands = commandMediator.Produce();
					return func(commands.Item1, commands.Item2, commands.Item3, commands.Item4, e);
				});
		}

		/// <summary>
		/// The five-type version: Item1 to Item5 from Produce are passed to func in order.
		/// </summary>
		private void CreateCommandBinding<T1, T2, T3, T4, T5>(RoutedCommand routedCommand, IProductionCommandMediator<T1, T2, T3, T4, T5> commandMediator, Func<T1, T2, T3, T4, T5, ExecutedRoutedEventArgs, Task> func) where T1 : class where T2 : class where T3: class where T4 : class where T5: class
		{
			CreateCommandBinding(routedCommand,
				commandMediator,
				e =>
				{
					var commands = commandMediator.Produce();
					return func(commands.Item1, commands.Item2, commands.Item3, commands.Item4, commands.Item5, e);
				});
		}

		/// <summary>
		/// Runs func inside the given operation. StartOperationAsync must succeed before func runs,
		/// CompleteOperationAsync is attempted after func whether or not func throws, and func's
		/// exception is then rethrown to the base handler.
		/// </summary>
		private void CreateCommandBinding(RoutedCommand routedCommand, ICommandMediator commandMediator, Func<InScribe.Subsystems.Operation.Operation, ExecutedRoutedEventArgs, Task> func, InScribe.Subsystems.Operation.Operation operation)
		{
			var routedCommandName = routedCommand.Name;
            CreateCommandBinding(routedCommand,
				commandMediator,
				async e =>
				{
                    try
                    {
                        // The operation is started with CancellationToken.None, so starting it
                        // cannot be cancelled through the job or session tokens.
                        var cancellationToken = CancellationToken.None;
                        await OperationSubsystem.StartOperationAsync(operation, cancellationToken);
                    }
                    catch (Exception createException)
                    {
                        traceSource.TraceEvent(TraceEventType.Warning, 0, $"{routedCommandName} failed because operation could not start: {createException}");
                        // If the operation fails to start, func is skipped and completion is not
                        // attempted. The failure is logged only as a warning and never reaches the
                        // base handler's error log.
                        return;
                    }

                    // func's exception is held back so that CompleteOperationAsync runs first; the
                    // exception is rethrown only after completion has been tried.
                    Exception? funcException = null;
                    try
                    {
                        await func(operation, e);
                    }
                    catch (Exception ex)
                    {
                        funcException = ex;
                    }

                    try
                    {
                        // A failure to complete is logged and swallowed, so it never hides func's
                        // own exception.
                        await OperationSubsystem.CompleteOperationAsync(operation);
                    }
                    catch (Exception completeException)
                    {
                        traceSource.TraceEvent(TraceEventType.Warning, 0, $"{routedCommandName} failed because operation could not be completed: {completeException}");
                    }

                    if (funcException is not null)
                    {
                        // The rethrown exception is classified by the base handler: cancellation
                        // is logged as a warning, anything else as an error.
                        throw funcException;
                    }
                });
		}

		/// <summary>
		/// Same operation bracket as above, except that Produce is called before the operation
		/// starts. A Produce exception therefore leaves the operation unstarted and goes straight
		/// to the base handler.
		/// </summary>
		private void CreateCommandBinding<T>(RoutedCommand routedCommand, IProductionCommandMediator<T> commandMediator, Func<T, InScribe.Subsystems.Operation.Operation, ExecutedRoutedEventArgs, Task> func, InScribe.Subsystems.Operation.Operation operation) where T: class
		{
			var routedCommandName = routedCommand.Name;
			CreateCommandBinding(routedCommand,
				commandMediator,
				async e =>
				{
					var commands = commandMediator.Produce();

                    try
                    {
                        var cancellationToken = CancellationToken.None;
                        await OperationSubsystem.StartOperationAsync(operation, cancellationToken);
                    }
                    catch (Exception createException)
                    {
                        traceSource.TraceEvent(TraceEventType.Warning, 0, $"{routedCommandName} failed because operation could not start: {createException}");
                        return;
                    }

                    Exception? funcException = null;
                    try
                    {
                        await func(commands, operation, e);
                    }
                    catch (Exception ex)
                    {
                        funcException = ex;
                    }

                    try
                    {
                        await OperationSubsystem.CompleteOperationAsync(operation);
                    }
                    catch (Exception completeException)
                    {
                        traceSource.TraceEvent(TraceEventType.Warning, 0, $"{routedCommandName} failed because operation could not be completed: {completeException}");
                    }

                    if (funcException is not null)
                    {
                        throw funcException;
                    }
                });
		}

		/// <summary>
		/// The two-type operation version: Produce runs before the start, and Item1 and Item2 are
		/// passed to func ahead of the operation.
		/// </summary>
		private void CreateCommandBinding<T1, T2>(RoutedCommand routedCommand, IProductionCommandMediator<T1, T2> commandMediator, Func<T1, T2, InScribe.Subsystems.Operation.Operation, ExecutedRoutedEventArgs, Task> func, InScribe.Subsystems.Operation.Operation operation) where T1: class where T2: class
		{
			var routedCommandName = routedCommand.Name;
			CreateCommandBinding(routedCommand,
				commandMediator,
				async e =>
				{
					var commands = commandMediator.Produce();
                    try
                    {
                        var cancellationToken = CancellationToken.None;
                        await OperationSubsystem.StartOperationAsync(operation, cancellationToken);
                    }
                    catch (Exception createException)
                    {
                        traceSource.TraceEvent(TraceEventType.Warning, 0, $"{routedCommandName} failed because operation could not start: {createException}");
                        return;
                    }

                    Exception? funcException = null;
                    try
                    {
                        await func(commands.Item1, commands.Item2, operation, e);
                    }
                    catch (Exception ex)
                    {
                        funcException = ex;
                    }

                    try
                    {
                        await OperationSubsystem.CompleteOperationAsync(operation);
                    }
                    catch (Exception completeException)
                    {
                        traceSource.TraceEvent(TraceEventType.Warning, 0, $"{routedCommandName} failed because operation could not be completed: {completeException}");
                    }
                    
					if(funcException is not null )
					{
						throw funcException;
					}
                });
		}

		/// <summary>
		/// The three-type operation version: Produce runs before the start, and Item1 to Item3 are
		/// passed to func ahead of the operation.
		/// </summary>
		private void CreateCommandBinding<T1, T2, T3>(RoutedCommand routedCommand, IProductionCommandMediator<T1, T2, T3> commandMediator, Func<T1, T2, T3, InScribe.Subsystems.Operation.Operation, ExecutedRoutedEventArgs, Task> func, InScribe.Subsystems.Operation.Operation operation) where T1: class where T2 : class where T3: class
		{
			var routedCommandName = routedCommand.Name;
			CreateCommandBinding(routedCommand,
				commandMediator,
				async e =>
				{
					var commands = commandMediator.Produce();
					try
					{
						var cancellationToken = CancellationToken.None;
						await OperationSubsystem.StartOperationAsync(operation, cancellationToken);
					}
					catch (Exception createException)
					{
						traceSource.TraceEvent(TraceEventType.Warning, 0, $"{routedCommandName} failed because operation could not start: {createException}");
						return;
					}

					Exception? funcException = null;
					try
					{
						await func(commands.Item1, commands.Item2, commands.Item3, operation, e);
					}
					catch (Exception ex)
					{
						funcException = ex;
					}

					try
					{
						await OperationSubsystem.CompleteOperationAsync(operation);
					}
					catch (Exception completeException)
					{
						traceSource.TraceEvent(TraceEventType.Warning, 0, $"{routedCommandName} failed because operation could not be completed: {completeException}");
					}

					if (funcException is not null)
					{
						throw funcException;
					}
				});
		}

		/// <summary>
		/// The four-type operation version: Produce runs before the start, and Item1 to Item4 are
		/// passed to func ahead of the operation.
		/// </summary>
		private void CreateCommandBinding<T1, T2, T3, T4>(RoutedCommand routedCommand, IProductionCommandMediator<T1, T2, T3, T4> commandMediator, Func<T1, T2, T3, T4, InScribe.Subsystems.Operation.Operation, ExecutedRoutedEventArgs, Task> func, InScribe.Subsystems.Operation.Operation operation) where T1: class where T2 : class where T3: class where T4: class
		{
			var routedCommandName = routedCommand.Name;
			CreateCommandBinding(routedCommand,
				commandMediator,
				async e =>
				{
					var commands = commandMediator.Produce();
					try
					{
						var cancellationToken = CancellationToken.None;
						await OperationSubsystem.StartOperationAsync(operation, cancellationToken);
					}
					catch (Exception createException)
					{
						traceSource.TraceEvent(TraceEventType.Warning, 0, $"{routedCommandName} failed because operation could not start: {createException}");
						return;
					}

					Exception? funcException = null;
					try
					{
						await func(commands.Item1, commands.Item2, commands.Item3, commands.Item4, operation, e);
					}
					catch (Exception ex)
					{
						funcException = ex;
					}

					try
					{
						await OperationSubsystem.CompleteOperationAsync(operation);
					}
					catch (Exception completeException)
					{
						traceSource.TraceEvent(TraceEventType.Warning, 0, $"{routedCommandName} failed because operation could not be completed: {completeException}");
					}

					if (funcException is not null)
					{
						throw funcException;
					}
				});
		}

		/// <summary>
		/// The five-type operation version: Produce runs before the start, and Item1 to Item5 are
		/// passed to func ahead of the operation. Completion is still attempted when func throws.
		/// </summary>
		private void CreateCommandBinding<T1, T2, T3, T4, T5>(RoutedCommand routedCommand, IProductionCommandMediator<T1, T2, T3, T4, T5> commandMediator, Func<T1, T2, T3, T4, T5, InScribe.Subsystems.Operation.Operation, ExecutedRoutedEventArgs, Task> func, InScribe.Subsystems.Operation.Operation operation) where T1: class where T2 : class where T3: class where T4: class where T5: class
		{
			var routedCommandName = routedCommand.Name;
			CreateCommandBinding(routedCommand,
				commandMediator,
				async e =>
				{
					var commands = commandMediator.Produce();
					try
					{
						var cancellationToken = CancellationToken.None;
						await OperationSubsystem.StartOperationAsync(operation, cancellationToken);
					}
					catch (Exception createException)
					{
						traceSource.TraceEvent(TraceEventType.Warning, 0, $"{routedCommandName} failed because operation could not start: {createException}");
						return;
					}

					Exception? funcException = null;
					try
					{
						await func(commands.Item1, commands.Item2, commands.Item3, commands.Item4, commands.Item5, operation, e);
					}
					catch (Exception ex)
					{
						funcException = ex;
					}

					try
					{
						await OperationSubsystem.CompleteOperationAsync(operation);
					}
					catch (Exception completeException)
					{
						traceSource.TraceEvent(TraceEventType.Warning, 0, $"{routedCommandName} failed because operation could not be completed: {completeException}");
					}

					if (funcException is not null)
					{
						throw funcException;
					}
				});
		}
	}
}
