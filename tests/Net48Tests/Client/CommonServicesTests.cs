/*
 * Tests the client's common services: ServiceLocator, NamedPipesService against a helper process,
 * LocalizationService and HttpClientHelper. ServiceLocator is static and shared, so the tests join
 * one xUnit collection and never run in parallel with others in it. xUnit builds a new instance
 * per test, so the constructor registers a logger before every test.
 */
using System;
using System.Diagnostics;
using System.IO;
using Ixvevo.LorreVio.Common.Helpers;
using Ixvevo.LorreVio.Common.Services;
using Xunit;

namespace Net48Tests.Client
{
    [Collection("ClientServices")]
    public class CommonServicesTests
    {
        /// <summary>
        /// Deliberately never registered with ServiceLocator, so the lookup test has a type nothing
        /// could have added.
        /// </summary>
        private interface INeverAdded
        {
        }

        public CommonServicesTests()
        {
            ServiceLocator.Add<ILoggerService>(new LoggerService());
        }

        [Fact]
        public void PipeServiceDeliversTheJobDataAndTheExitMessageToTheCallerInOrder()
        {
            // The helper executable sits next to the test assembly. Its standard output is
            // redirected so that the test can read what it receives over the pipe.
            var start = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "hpiclpeer"))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            var peer = Process.Start(start);
            try
            {
                // Blocks until the peer reports that its pipe exists, so Start has something to
                // connect to.
                Assert.Equal("listening hpiSTpipe", peer.StandardOutput.ReadLine());
                ServiceLocator.Add<INamedPipesService>(new NamedPipesService());
                var pipe = ServiceLocator.Get<INamedPipesService>();
                pipe.Start("hpiSTpipe");
                Assert.Equal(NamedPipesServicestatus.Started, pipe.Status);

                // The expected output pairs each message type with its number: JobToken 1,
                // UserName 2, ProjectId 3, AccountId 4, Comment 5, IsBillable 6. Zoë checks that
                // non-ASCII text survives, and the empty AccountId must arrive as "4 " with its
                // trailing space.
                pipe.InBox.EnqueueFromString(NotificationType.JobToken, "job-42");
                pipe.InBox.EnqueueFromString(NotificationType.UserName, "Zoë");
                pipe.InBox.EnqueueFromString(NotificationType.ProjectId, "P7");
                pipe.InBox.EnqueueFromString(NotificationType.AccountId, "");
                pipe.InBox.EnqueueFromString(NotificationType.Comment, "two words");
                pipe.InBox.EnqueueFromString(NotificationType.IsBillable, "ON");
                pipe.Send();
                // The exit paths queue 9999 and call only Stop, which must still deliver it.
                pipe.InBox.EnqueueFromString(9999, "OK");
                pipe.Stop();

                Assert.Equal(NamedPipesServicestatus.Stopped, pipe.Status);
                Assert.True(peer.WaitForExit(10000));
                // The final newline is trimmed so Split yields no empty last element.
                string[] received = peer.StandardOutput.ReadToEnd().TrimEnd('\n').Split('\n');
                Assert.Equal(new[] { "1 job-42", "2 Zoë", "3 P7", "4 ", "5 two words", "6 ON", "9999 OK" }, received);
            }
            finally
            {
                // If an assertion fails before the peer exits, it is killed so it does not outlive
                // the test.
                if (!peer.HasExited)
                {
                    peer.Kill();
                }
            }
        }

        [Fact]
        public void LocatorReturnsNullForAServiceNeverAdded()
        {
            Assert.Null(ServiceLocator.Get<INeverAdded>());
        }

        [Fact]
        public void LocalizationReturnsTheShippedEnglishText()
        {
            var localization = new LocalizationService();
            Assert.Equal("Printer not available", localization.GetLocalization("PrinterNotAvailableLiteral"));

            // A culture with no strings of its own falls back to the English ones.
            localization.SetLocale("fr-FR");
            Assert.Equal("fr-FR", localization.CurrentLocale);
            Assert.Equal("You have reached the limit of {0} characters.",
                localization.GetLocalization("NumberLimitCharactersReachedContentGaldavelWarningLiteral"));
        }

        [Fact]
        public void HttpClientHelperReturnsNullWhenNothingListens()
        {
            // Nothing listens on port 18419. Both the GET and the upload must return null within
            // the two-second timeout and single retry instead of throwing.
            var http = new HttpClientHelper { Timeout = 2000, Retries = 1 };
            Assert.Null(http.HttpGet(new Uri("http://127.0.0.1:18419/BRIBERIXWebServices/Galdavel/Status.xml")));
            Assert.Null(http.HttpUploadData(new Uri("http://127.0.0.1:18419/cs/Authentication"), "<a/>", HttpMethod.Post, null));
        }
    }
}
