/*
 * Checks the updater's first two decisions. An upgrade from version 2 goes to the old-gun check,
 * and the stick-licence check either prompts for an upgrade or moves on to the router box check.
 * Each state is registered with the shared view model and entered; the recording machine keeps
 * each state it is told to set, and NextStateOf returns the last one. Parallel runs are disabled
 * for the assembly, since XDG_DATA_HOME, RouterBox and Devices are process-wide.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Quadavex.LiveArc.Shared.Framework;
using Quadavex.LiveArc.Update;
using Quadavex.LiveArc.Update.States;
using RouterNetwork;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Updater.Tests
{
    /// <summary>
    /// The updater's states on the view model, on paths that touch no WPF type: the state each one
    /// sets next is recorded instead of entered. LocalApplicationData, where the licence keys are
    /// looked for, is a temporary folder of the test (XDG_DATA_HOME, which .NET reads on Linux).
    /// </summary>
    public class UpdaterTests : IDisposable
    {
        /// <summary>
        /// Overrides SetState to record the requested state without entering it, so a test sees
        /// each transition without running the next state.
        /// </summary>
        class RecordingStateMachine : StateMachine<MainWindowViewModel>
        {
            public readonly List<State<MainWindowViewModel>> States = new List<State<MainWindowViewModel>>();

            public RecordingStateMachine(MainWindowViewModel owner) : base(owner) { }

            public override void SetState(State<MainWindowViewModel> newState)
            {
                States.Add(newState);
            }
        }

        readonly string _localAppData = Directory.CreateTempSubdirectory().FullName;
        /// <summary>
        /// The previous value, which may be null, is kept so that Dispose can put it back.
        /// </summary>
        readonly string _dataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
        readonly MainWindowViewModel _viewModel = new MainWindowViewModel();
        readonly RecordingStateMachine _machine;

        public UpdaterTests()
        {
            // The variable is set before anything reads LocalApplicationData, so the key search
            // looks in the temporary folder.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", _localAppData);
            _machine = new RecordingStateMachine(_viewModel);
            _viewModel.StateMachine = _machine;
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", _dataHome);
            Directory.Delete(_localAppData, true);
        }

        /// <summary>
        /// Relies on Enter calling SetState at least once; with nothing recorded the index would be
        /// −1 and the list would throw.
        /// </summary>
        State<MainWindowViewModel> NextStateOf(State<MainWindowViewModel> state)
        {
            state.RegisterState(_viewModel);
            state.Enter();
            return _machine.States[_machine.States.Count - 1];
        }

        [Fact]
        public void A2xUpdateChecksTheOldGunAndOthersAskForTheStickUnlessItsKeyIsThere()
        {
            // Clears any router box state left in the process before the checks run.
            RouterBox.Reset();
            _viewModel.IsUpgradingFromV2 = true;
            Assert.IsType<CheckIfV2GunConnectedDirectlyState>(NextStateOf(new CheckIfUpgradingFromV2State()));
            _viewModel.IsUpgradingFromV2 = false;
            Assert.IsType<CheckForStickLicenseState>(NextStateOf(new CheckIfUpgradingFromV2State()));

            // HasStickKey is refreshed by hand before each check; with no key file yet, the prompt
            // state is chosen and the devices stay uninitialised.
            _viewModel.HasStickKey = _viewModel.StickKeyExists();
            Assert.IsType<PromptForStickUpgradeState>(NextStateOf(new CheckForStickLicenseState()));
            Assert.False(Devices.Initialized);

            string stickKey = Path.Combine(_localAppData, @"Quadavex.LiveArc\keys\stickKey.key");
            Directory.CreateDirectory(Path.GetDirectoryName(stickKey));
            // An empty file at this path under the temporary folder is enough for StickKeyExists
            // to return true.
            File.WriteAllText(stickKey, "");
            _viewModel.HasStickKey = _viewModel.StickKeyExists();
            // The router box check comes first, with the devices initialised for the upgrades.
            Assert.IsType<CheckIfRouterBoxAndOrGunConnectedState>(NextStateOf(new CheckForStickLicenseState()));
            // Devices is initialised by this transition, and the stick firmware manager is in
            // place after it.
            Assert.True(Devices.Initialized);
            Assert.NotNull(Devices.CommunicationManager.SmartStingerManager.FirmwareManager);
        }
    }
}
