/*
 * Starts the WPF application behind a splash screen, and stops with a message box if NMotive
 * reports no license. It also adapts NMotive's ProgressIndicator so that processing a take reports
 * into a TakeListItem. The progress class writes each message and percentage straight onto the
 * list item it was given. Start must run before IncrementProgress, because the increment count it
 * stores is the divisor for the percentage.
 */
using System;
using System.Windows;
using Microsoft.Win32;
using NMotive;
using System.Diagnostics;

namespace TakeProcessingScriptExecutor
{
    public class BatchProcessorMain
    {
        [STAThread]
        [DebuggerNonUserCode()]
        public static void Main()
        {
            SplashScreen splashScreen;
            splashScreen = new SplashScreen("MBUSplashScreen.png");
            // The first argument turns off auto-close, so the splash stays until the explicit
            // Close call.
            splashScreen.Show(false, true);
            // Set application to run in edit mode
            NMotive.NMotiveRunMode.RunInEditMode();
            // Initialize Nmotive.
            if (!NMotive.NMotiveUtils.IsLicensed)
            {
                MessageBox.Show(new Window(), "Motive is not licensed.", "Application Startup", MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, MessageBoxOptions.None);
                return;
            }
            // Give the user time to view the snazzy logo.
            splashScreen.Close(new TimeSpan(500));
            // Instantiate and start the app.
            App app = new App();
            app.InitializeComponent();
            app.Run();
        }
    }

    public class TakeProcessingProgress : ProgressIndicator
    {
        public TakeProcessingProgress(TakeListItem take, string takeName)
        {
            mTake = take;
            mTakeName = takeName;
            mProgress = 0;
        }

        internal TakeProcessingProgress()
        {
            mTake = null;
            mTakeName = "";
            mProgress = 0;
        }

        public override void Finish()
        {
            // nothing special needed to finish
        }

        public override void IncrementProgress()
        {
            mProgress = mProgress + 1;
            // Example: after Start with incrementCount 4, three increments give 3/4 = 0.75, which
            // floors to 75 percent on the item.
            double progressFraction = (double)mProgress/(double)mProgressIncrement;
            mTake.Progress = ((uint)Math.Floor((double)100.0*progressFraction));
        }

        public override string Message
        {
            get { return mTake.Message; }
        }

        public override uint Progress
        {
            // Returns the raw counter, which is a step count after IncrementProgress calls but a
            // percent after SetProgress.
            get { return mProgress; }
        }

        public override void SetMessage(string message)
        {
            mTake.Message = String.Format("Processing take {0}: {1}", mTakeName, message);
        }

        public override void SetProgress(float progress)
        {
            // Truncates when converting, so 0.999 becomes 99.
            SetProgress((uint)(100 * progress));
        }

        public override void SetProgress(uint percent)
        {
            mProgress = percent;
            mTake.Progress = percent;
        }

        public override void Start(string message, uint incrementCount)
        {
            mProgress = 0;
            mProgressIncrement = incrementCount;
            mTake.Message = String.Format("Processing take {0}: {1}", mTakeName, message);
        }

        private TakeListItem mTake;
        private uint mProgressIncrement;
        private uint mProgress;
        private string mTakeName;
    }
}
