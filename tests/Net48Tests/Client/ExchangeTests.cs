/*
 * Drives the main window's view model through the cost-recovery exchange with the real services
 * and checks how each printer and server setup ends. Each test gets fresh services and a fresh
 * view model from the constructor, calls Start with a printer port, and then takes the view
 * model's close events, in the order raised, from a blocking queue. Tests that end in success also
 * run a peer program on the named pipe and compare what it received with the credentials the
 * server issued. The shared xUnit collection keeps these tests from running in parallel, since
 * they share the service locator and one pipe name.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Ixvevo.LorreVio.AppServices.Helpers;
using Ixvevo.LorreVio.AppServices.Parser;
using Ixvevo.LorreVio.AppServices.Services;
using Ixvevo.LorreVio.AppServices.Types;
using Ixvevo.LorreVio.Common.Helpers.Serialize;
using Ixvevo.LorreVio.Common.Services;
using Ixvevo.LorreVio.Common.Types;
using Ixvevo.LorreVio.DI.Container;
using Ixvevo.LorreVio.Model.CustomForm;
using Ixvevo.LorreVio.ViewModel;
using Ixvevo.LorreVio.ViewModel.CustomForm;
using Xunit;

namespace Net48Tests.Client
{
    /// <summary>
    /// The cost-recovery exchange below the window, against the stand-ins that .ci/run starts
    /// (printers on 127.0.0.1:18404-18408, cost-recovery server on 18410; data in Client/data).
    /// </summary>
    [Collection("ClientServices")]
    public class ExchangeTests
    {
        private readonly MainWindowVM m_vm = new MainWindowVM();
        /// <summary>
        /// The close handlers fill this with "progress", "error" or "main" followed by the
        /// ClosureTypeApp sender, so a test can wait for the next close and compare a single
        /// string.
        /// </summary>
        private readonly BlockingCollection<string> m_closures = new BlockingCollection<string>();

        /// <summary>
        /// xUnit builds a new instance for every test, so each test sets up the container,
        /// registers the four services and wires a new view model before it starts an exchange.
        /// </summary>
        public ExchangeTests()
        {
            // As ServicesInitialization.InitializeBasicServices joins them.
            ContainerManager.Instance.SetupContainer();
            ServiceLocator.Add<ILoggerService>(ContainerManager.Instance.GetInstance<ILoggerService>());
            ServiceLocator.Add<ILocalizationService>(ContainerManager.Instance.GetInstance<ILocalizationService>());
            ServiceLocator.Add<ICryptographyService>(ContainerManager.Instance.GetInstance<ICryptographyService>());
            ServiceLocator.Add<INamedPipesService>(ContainerManager.Instance.GetInstance<INamedPipesService>());

            // As ViewManager.InitializeComponents wires the view model.
            m_vm.CloseGaldavelProgressDialogView += (sender, e) => m_closures.Add("progress " + sender);
            m_vm.CloseGaldavelErrorMessageDialogView += (sender, e) => m_closures.Add("error " + sender);
            m_vm.CloseGaldavelMainView += (sender, e) => m_closures.Add("main " + sender);
            // Each exchange begins from the progress view, which is where the view model is before
            // InitializeGaldavelMode runs.
            m_vm.OpenGaldavelProgressBarView();
        }

        private void Start(int printerPort)
        {
            // Only the port picks the printer setup; 18409 lies outside the printers' range, so
            // nothing answers there.
            m_vm.InitializeGaldavelMode(ContainerManager.Instance.GetInstance<ILorreVioService>(), "127.0.0.1:" + printerPort);
        }

        private string NextClosure()
        {
            string closure;
            // Waits up to 30 s for the next close; on timeout the test fails with "no close event"
            // instead of blocking.
            Assert.True(m_closures.TryTake(out closure, 30000), "no close event");
            return closure;
        }

        private static void WaitFor(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            // Polls every 50 ms for up to 30 s; the final assert checks once more, so a condition
            // met right at the deadline still passes.
            while (!condition() && watch.ElapsedMilliseconds < 30000)
            {
                Thread.Sleep(50);
            }

            Assert.True(condition());
        }

        private void FillAndSubmit(string user, string password)
        {
            // The form is shown only when the server sent one, which it does for a configuration
            // set without a Known entry.
            Assert.True(m_vm.IsCostRecoveryGridVisible);
            m_vm.CustomFieldsList.Single(f => f.Id == "UserName").Text = user;
            m_vm.CustomFieldsList.Single(f => f.Id == "Password").Text = password;
            ((CustomFormListFieldVM)m_vm.CustomFieldsList.Single(f => f.Id == "Project")).SelectedId = 9;
            m_vm.PrimaryButton.Command.Execute(m_vm.PrimaryButton);
        }

        [Fact]
        public void PrinterNotInGaldavelModeClosesTheProgressView()
        {
            Start(18406);
            Assert.Equal("progress " + ClosureTypeApp.PrinterIsNotGaldavelMode, NextClosure());
        }

        [Fact]
        public void UnreachablePrinterClosesAsPrinterNotAvailable()
        {
            Start(18409);
            Assert.Equal("progress " + ClosureTypeApp.PrinterNotAvailable, NextClosure());
        }

        [Fact]
        public void UnreachableServerShowsContinueAnywayOnlyWithFailover()
        {
            // Both printers lead to an unreachable server, and only the setup on 18407 offers
            // Continue anyway in the error dialog.
            Start(18407);
            Assert.True(m_vm.IsErrorDialogVisible);
            Assert.True(m_vm.ContinueAnywayButtonVisible);
            m_vm.ContinueAnywayCommand.Execute(null);
            Assert.Equal("error " + ClosureTypeApp.ContinueAnyway, NextClosure());

            // The same view model and queue serve a second exchange; the first close has already
            // been taken, so the next one read belongs to this run.
            Start(18408);
            Assert.True(m_vm.IsErrorDialogVisible);
            Assert.False(m_vm.ContinueAnywayButtonVisible);
            m_vm.CloseDialogCommand.Execute(null);
            Assert.Equal("error " + ClosureTypeApp.PrinterNotAvailable, NextClosure());
        }

        /// <summary>
        /// Runs the exchange with the program that starts the client listening on the pipe, and
        /// returns what that program received, the view's OK exit last.
        /// </summary>
        private string[] ReceivedThroughThePipe(Action exchange)
        {
            var peer = Process.Start(new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "hpiclpeer"))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            try
            {
                // Reading this first line waits until the peer reports it is on hpiSTpipe, so the
                // service's pipe starts only once the other end is there.
                Assert.Equal("listening hpiSTpipe", peer.StandardOutput.ReadLine());
                INamedPipesService pipe = ServiceLocator.Get<INamedPipesService>();
                pipe.Start("hpiSTpipe");

                exchange();

                // What the view's OK exit does.
                pipe.InBox.EnqueueFromString(9999, "OK");
                pipe.Stop();
                // The peer must end within 10 s of the pipe stopping; only then is its whole
                // output read.
                Assert.True(peer.WaitForExit(10000));
                // Trimming the final newline before the split keeps an empty last entry out of the
                // array.
                return peer.StandardOutput.ReadToEnd().TrimEnd('\n').Split('\n');
            }
            finally
            {
                // Kills the peer only when an assertion or exception left it running, so it does
                // not outlive the test.
                if (!peer.HasExited)
                {
                    peer.Kill();
                }
            }
        }

        [Fact]
        public void FilledFormReachesThePipeAndClosesSuccessfully()
        {
            string[] received = ReceivedThroughThePipe(() =>
            {
                Start(18405);
                // The server fills the form's Title from the Title attribute of its data.
                Assert.Equal("Cost recovery", m_vm.DialogTitle);
                FillAndSubmit("alice", "s3cret");
                Assert.Equal("main " + ClosureTypeApp.Successfully, NextClosure());
            });

            // The server's JobToken is a new Guid in "N" format, 32 lowercase hex digits, so it
            // differs on every run and only its pattern is checked.
            Assert.Matches("^1 [0-9a-f]{32}$", received[0]);
            // "3 9" carries the project picked in FillAndSubmit, and the OK exit enqueued under
            // 9999 comes last.
            Assert.Equal(new[] { "2 alice", "3 9", "4 1001", "5 Campaign prints", "6 ON", "9999 OK" }, received.Skip(1));
        }

        [Fact]
        public void CredentialsTheServerHoldsReachThePipeWithoutAForm()
        {
            string[] received = ReceivedThroughThePipe(() =>
            {
                // The server holds a Known entry for this configuration set, so its initial answer
                // is already Success and the form never appears.
                Start(18404);
                Assert.Equal("main " + ClosureTypeApp.Successfully, NextClosure());
                Assert.False(m_vm.IsCostRecoveryGridVisible);
            });

            Assert.Matches("^1 [0-9a-f]{32}$", received[0]);
            // These values come from the Known entry's user and project, not from a filled form.
            Assert.Equal(new[] { "2 bob", "3 7", "4 2002", "5 ", "6 OFF", "9999 OK" }, received.Skip(1));
        }

        [Fact]
        public void WrongPasswordEndsInInvalidCredentials()
        {
            Start(18405);
            // The server hashes its stored password with the session id, so the digest of "wrong"
            // cannot match and it answers InvalidCredentials.
            FillAndSubmit("alice", "wrong");
            // The error dialog appears only after the post returns, so the test polls for it.
            WaitFor(() => m_vm.IsErrorDialogVisible);
            m_vm.CloseDialogCommand.Execute(null);
            Assert.Equal("error " + ClosureTypeApp.InvalidCredentials, NextClosure());
        }

        [Fact]
        public void EmptyRequiredFieldIsMarkedBeforeAnythingIsPosted()
        {
            Start(18405);
            // An empty password must fail validation on the client before anything is sent.
            FillAndSubmit("alice", "");
            CustomFormFieldVM password = m_vm.CustomFieldsList.Single(f => f.Id == "Password");
            WaitFor(() => password.ValidationStatus == ValidationStatus.Error);
            // The service switches to the progress view before it posts anything.
            Assert.True(m_vm.IsCostRecoveryGridVisible);
            Assert.False(m_vm.IsProgressBarVisible);
            // No close event may have been raised, since the exchange never went on.
            Assert.Equal(0, m_closures.Count);
        }

        [Fact]
        public void CachedFormTakesTheNewSessionOnlyWhenTheVersionMatches()
        {
            // Builds a response whose form has a given version, session id, an interaction id of
            // "i" plus the session, and a password field holding the given text.
            Func<string, string, string, string> response = (version, session, password) =>
                "<AuthenticationResponse><ErrorCode>1</ErrorCode><Form Version='" + version + "' SessionID='" + session + "' InteractionID='i" + session +
                "'><Field Id='P' ControlType='PasswordTextBox' Text='" + password + "'/><Button Id='Submit'>OK</Button></Form></AuthenticationResponse>";
            string saved = response("3", "old", "pw");
            string fresh = response("3", "new", "");
            var parser = new AuthenticationResponseXmlParser("42");

            Assert.Equal(AuthenticationErrorCode.UserInteractionNeeded, parser.ParseErrorCode(fresh));
            // The parser kept version 3 from the fresh response, so the saved form of version 3
            // counts as the same.
            Assert.True(parser.HasSameVersion(saved));
            // The merged form has the saved form's fields with the fresh response's session and
            // interaction ids.
            string merged = parser.UpdateInteractionId(parser.UpdateSessionId(saved, fresh), fresh);
            InteractionForm form = parser.ParseInteractionForm(merged);
            // The password typed into the saved form survives the merge.
            Assert.Equal("pw", form.CustomFormFields[0].Text);
            Assert.Equal("Submit", form.PrimaryButton.Id);

            AuthenticationRequestData request = parser.PopulateFormWithCredentials(form, merged);
            Assert.Contains("Text=\"pw\"", request.PlainCredentials);
            // The digest is taken with the new session id, so one built with "old" would not
            // match.
            Assert.Contains(GaldavelEncryptionHelper.GetDigest("pw", "new"), request.Credentials);
            Assert.Contains("InteractionID=\"inew\"", parser.BuildCustomFormResponse(form, request.Credentials));

            // Parsing a version 4 response changes the version the parser compares against, so the
            // same saved form no longer matches.
            parser.ParseErrorCode(response("4", "new", ""));
            Assert.False(parser.HasSameVersion(saved));
        }
    }
}
