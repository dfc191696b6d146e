using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using System.IO;
using NMotive;
using System.CodeDom;
using System.CodeDom.Compiler;
using CSScriptLibrary;
using System.Windows.Threading;
using Microsoft.Scripting.Hosting;
using IronPython.Hosting;

namespace TakeProcessingScriptExecutor
{
    public partial class MainWindow : Window
    {
        
        /// <summary>
        /// constructor
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            // Binding to the ObservableCollection makes adds and Clear show up in the list and the
            // take count.
            mSelectedTakes.ItemsSource = mTakesToProcess;
            // add background worker to execute loaded scripts to process the takes
            mScriptRunnerWorker.DoWork += (s, args) => ExecuteTakeProcessorScript(s, args);
            mScriptRunnerWorker.WorkerReportsProgress = true;
            // Without this, CancelAsync throws instead of setting CancellationPending.
            mScriptRunnerWorker.WorkerSupportsCancellation = true;
            mScriptRunnerWorker.ProgressChanged += (obj, args) => ProgressChanged(obj, args);
            mScriptRunnerWorker.RunWorkerCompleted += (obj, args) => ScriptRunnerWorkerComplete(obj, args);
        }

        private void FileSelectButton_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog fileOpenDialog = new System.Windows.Forms.OpenFileDialog();
            // setup dialog options
            fileOpenDialog.Filter = "take files (*.tak)|*.tak";
            fileOpenDialog.Multiselect = true;
            fileOpenDialog.Title = "Add Take Files to be Processed";
            // start the dialog in the last selected scripts dir
            string startDir = Application.Current.Properties["LastTakeFileDir"] as string;
            // The key is unset on first use, so the dialog keeps its default directory.
            if(!string.IsNullOrEmpty(startDir))
            {
                fileOpenDialog.InitialDirectory = startDir;
            }

            // wait for the user to select another subset
            if (fileOpenDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // make sure it's not empty - probably not necessary
                if (fileOpenDialog.FileName.Length > 0)
                {
                    // save the dir for next time
                    SetTakesToProcessList(fileOpenDialog.FileNames);
                    // All files from one multiselect share a folder, so the first one's directory
                    // is enough.
                    Application.Current.Properties["LastTakeFileDir"] = System.IO.Path.GetDirectoryName(fileOpenDialog.FileNames[0]);
                }
            }
        }

        private void ScriptSelectButton_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog scriptOpenDialog = new System.Windows.Forms.OpenFileDialog();
            // setup dialog options
            scriptOpenDialog.Filter = "script files (*.cs; *.py)|*.cs; *.py";
            scriptOpenDialog.Multiselect = false;
            // start the dialog in the last selected scripts dir
            string startDir = Application.Current.Properties["LastScriptFileDir"] as string;
            if(!string.IsNullOrEmpty(startDir))
            {
                scriptOpenDialog.InitialDirectory = startDir;
            }

            // wait for the user to select another subset
            if (scriptOpenDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // set script file and text and progress button state
                mScriptFile = System.IO.Path.GetFullPath(scriptOpenDialog.FileName);
                mScriptFileTextBlock.Text = System.IO.Path.GetFileName(scriptOpenDialog.FileName);
                mScriptSelectButton.Content = "Change...";	            
                // save the dir
                Application.Current.Properties["LastScriptFileDir"] = System.IO.Path.GetDirectoryName(mScriptFile);
            }
        }

        /// <summary>
        /// Setting IsChecked from code raises Checked or Unchecked again. When
        /// mScriptExecuteToggleIsEnabled is false, the next toggle event is swallowed and the flag
        /// goes back to true.
        /// </summary>
        private void ExecuteScriptButton_Click(object sender, RoutedEventArgs e)
        {
            // return if the user is cancelling
            if (mScriptRunnerWorker.CancellationPending == true)
            {
                return;
            }

            // the follow up cancel might have disabled the toggle button, so return early 
            if (!mScriptExecuteToggleIsEnabled)
            {
                mScriptExecuteToggleIsEnabled = true;
                return;
            }

            // check to see if any files are selected
            if (mTakesToProcess.Count == 0)
            {
                // show dialog
                MessageBox.Show("No take files selected for processing.");
                // disable the toggle button
                mScriptExecuteToggleIsEnabled = false;
                // Unchecking raises Unchecked while the flag is false, so
                // CancelExecutionButton_Click ignores it and sets the flag back to true.
                mScriptExecutionToggle.IsChecked = false;
                return;
            }

            // check to see if any script files are selected
            if (string.IsNullOrEmpty(mScriptFile))
            {
                // show dialog
                MessageBox.Show("No script file selected for processing.");
                // disable the toggle button
                mScriptExecuteToggleIsEnabled = false;
                mScriptExecutionToggle.IsChecked = false;
                return;
            }

            // update the list selected takes and process them in a background thread
            // we initially put each selected take into the processing state
            for (int count = 0; count < mTakesToProcess.Count; ++count)
            {
                // ContainerFromIndex returns null for items with no generated container, so those
                // items skip the Processing state.
                ListBoxItem myListBoxItem = mSelectedTakes.ItemContainerGenerator.ContainerFromIndex(count) as ListBoxItem;
                if (myListBoxItem != null)
                {
                    VisualStateManager.GoToState(myListBoxItem, "Processing", true);
                }
            }

            // when processing a script can't let the user select files, it will mess with the
            // script execution. Disable the script & file selection controls while processing 
            UIButtonsIsEnabled(false);

            // The cancel path keeps the toggle disabled until completion, so this is not reached
            // while the worker is busy.
            mScriptRunnerWorker.RunWorkerAsync();
        }

        private void CancelExecutionButton_Click(object sender, RoutedEventArgs e)
        {
            // early return check if the user has cancelled multiple times
            if (mScriptRunnerWorker.CancellationPending == true)
            {
                return;
            }

            // A false flag means the uncheck came from code (a failed precondition or worker
            // completion), not from the user pressing Cancel.
            if (!mScriptExecuteToggleIsEnabled)
            {
                // if the toggle state is disabled, enable it for the next
                // state transition and return.
                mScriptExecuteToggleIsEnabled = true;
                return;
            }

            // stop the background worker +  cancel any cancel callbacks
            for (int count = 0; count < mTakesToProcess.Count; ++count)
            {
                if (mTakesToProcess[count].ProgressIndicator != null)
                {
                    // Each take's indicator is flagged, so a script can see the cancel during a
                    // take. The worker loop only checks CancellationPending after a take finishes.
                    mTakesToProcess[count].ProgressIndicator.IsCancelled = true;
                }
            }
            if (mScriptRunnerWorker.WorkerSupportsCancellation == true)
            {
                // Cancel the asynchronous operation.
                mScriptRunnerWorker.CancelAsync();
            }

            // disable the toggle button so nothing else messes with the worker setup
            // when it's complete the button will be re-enabled and sync'ed to the state
            mScriptExecutionToggle.IsChecked = true;
            mScriptExecutionToggle.IsEnabled = false;
        }

        private void SetTakesToProcessList(string[] selectedTakeFiles)
        {
            if (selectedTakeFiles == null || selectedTakeFiles.Length == 0)
            {
                return;
            }

            for (int index = 0; index < selectedTakeFiles.Length; ++index)
            {
                string fullPath = System.IO.Path.GetFullPath(selectedTakeFiles[index]);
                string takeName = System.IO.Path.GetFileName(selectedTakeFiles[index]);
                // Progress starts at 0, so a take added again shows an empty bar.
                TakeListItem takeItem = new TakeListItem { TakeName = takeName, TakeFilePath = fullPath, Progress=0};
                if (!mTakesToProcess.Contains(takeItem))
                {
                    mTakesToProcess.Add(takeItem);
                }
            }
        }

        /// <summary>
        /// Worker completed function. Resets the execution toggle and re-enables the controls.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ScriptRunnerWorkerComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            // on completion reset the cancel button to be usable
            mScriptExecuteToggleIsEnabled = false;
            mScriptExecutionToggle.IsChecked = false;
            // and enable ui controls
            UIButtonsIsEnabled(true);
            // The toggle is enabled only after the reset above, so the next click starts from
            // unchecked.
            mScriptExecutionToggle.IsEnabled = true;
        }

        /// <summary>
        /// This runs on a thread-pool thread, and every UI access goes through Dispatcher.Invoke.
        /// </summary>
        private void ExecuteTakeProcessorScript(object s, DoWorkEventArgs args)
        {
            // iterate over each selected take and process
            BackgroundWorker worker = s as BackgroundWorker;

            // load the script
            ScriptType scriptType = LoadProcessorScript();
            // The load failure was already shown in a message box. Returning completes the worker
            // normally, which resets the toggle and controls.
            if (scriptType == ScriptType.Invalid)
            {
                return;
            }

            // process each take
            for (int takeIndex = 0; takeIndex < mTakesToProcess.Count; ++takeIndex)
            {
                // scroll to the take being processed
                mSelectedTakes.Dispatcher.Invoke(new Action(() => mSelectedTakes.SelectedIndex = takeIndex));

                mTakesToProcess[takeIndex].TakeProcessorWorker = worker;
                mTakesToProcess[takeIndex].PropertyChanged += (o, e) => TakeListItemPropertyChanged(o, e);

                // load the take
                mTakesToProcess[takeIndex].Message = string.Format("Loading take {0}...", mTakesToProcess[takeIndex].TakeName);
                Take take = null;
                try
                {
                    // A take that fails to load keeps its error message and gets no indicator, and
                    // the run moves on to the next take.
                    take = new Take(mTakesToProcess[takeIndex].TakeFilePath);
                }
                catch (NMotiveException except)
                {
                    // set the progress indictor message
                    mTakesToProcess[takeIndex].Message = string.Format("Take failed to load: {0}", except.Message);
                    // move on to the next take
                    continue;
                }

                // construct the progress indicator
                TakeProcessingProgress indicator = new TakeProcessingProgress(mTakesToProcess[takeIndex], take.Name);
                // The indicator is attached before the script runs, so a cancel during the script
                // reaches it.
                mTakesToProcess[takeIndex].ProgressIndicator = indicator;
                mTakesToProcess[takeIndex].Progress = 0;

                // process the take
                mTakesToProcess[takeIndex].Message = "Processing take " + take.Name;
                Result processingResult = null;
                try
                {
                    if(scriptType == ScriptType.CSharp)
                    {
                        processingResult = mCSharpTakeProcessor.ProcessTake(take, indicator);
                    }
                    else if(scriptType == ScriptType.IronPython)
                    {
                        processingResult = mIronPythonTakeProcessor.ProcessTake(take, indicator);
                    }
                    else
                    {
                        processingResult = new Result(false, string.Format("Unknown script type: {0}", scriptType));
                    }
                }
                catch (Exception except)
                {
                    processingResult = new Result(false, "Exception executing script: " + except.Message);
                }

                // updating the progress to record the result and any errors
                if (processingResult.Success)
                {
                    mTakesToProcess[takeIndex].Progress = 100;
                    mTakesToProcess[takeIndex].Message = take.Name + ": Processing complete";
                    // take flagged as processed
                    ListBoxItem myListBoxItem = mSelectedTakes.ItemContainerGenerator.ContainerFromIndex(takeIndex) as ListBoxItem;
                    if (myListBoxItem != null)
                    {
                        Application.Current.Dispatcher.Invoke(new Action(() => VisualStateManager.GoToState(myListBoxItem, "Processed", true)));
                    }
                }
                else
                {
                    // A failed take keeps the Processing state, so it never shows the "Done" mark.
                    mTakesToProcess[takeIndex].Progress = 0;
                    mTakesToProcess[takeIndex].Message = take.Name + ": Processing failed: " + processingResult.Message;
                }

                // clean up the take our done with it
                take.Dispose();

                // check for cancellation and stop if cancelled.
                if (worker.CancellationPending == true)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Returns the script with an empty message, or null with the exception message; exceptions
        /// never escape.
        /// </summary>
        private Tuple<ITakeProcessingScript,string> TryLoadCSharpScript(CSScriptLibrary.Evaluator evaluator, string scriptSourceCode)
        {
            ITakeProcessingScript loadedScript = null;
            try
            {
                loadedScript = evaluator.LoadCode<ITakeProcessingScript>(GetPlatformCompilerOption() + Environment.NewLine + scriptSourceCode);
            }
            catch( System.Exception except)
            {
                    // return a null assembly and exception message
                    return new Tuple<ITakeProcessingScript, string>(null, except.Message);
            }

            // success. return script and no error message.
            return new Tuple<ITakeProcessingScript, string>(loadedScript, "");
        }

        private string FindScriptClassName(string scriptSourceCode, string defaultClassName = "TakeProcessorScript")
        {
            // very trivial way to find the name of the class implementing ITakeProcessingScript.
            // this breaks if the class def spans multiple lines.
            string[] tokenizedCode = scriptSourceCode.Split();

            // Split() splits on any whitespace, and repeated whitespace yields empty tokens.
            // "public class Foo : ITakeProcessingScript" gives "Foo". "class Foo:
            // ITakeProcessingScript" or "class  Foo : ..." (two spaces) has no match, and the
            // default name is returned. The first match wins.
            for(int tokenIndex = 0; tokenIndex < tokenizedCode.Length; ++tokenIndex)
            {
                if(tokenizedCode[tokenIndex].Trim() == ":" && tokenIndex < (tokenizedCode.Length - 1))
                {
                    string implements = tokenizedCode[tokenIndex+1].Trim();
                    // tokenIndex > 1 keeps tokenIndex-2 in range, and the check above keeps
                    // tokenIndex+1 in range.
                    if(implements == "ITakeProcessingScript" && tokenIndex > 1 &&
                    tokenizedCode[tokenIndex-2].Trim() == "class")
                    {
                        // just return the word preceding the ':'
                        return tokenizedCode[tokenIndex-1].Trim();
                    }
                }
            }

            // didn't find anything, just return the default name
            return defaultClassName;
        }

        /// <summary>
        /// Load a script from a .cs or .py file.
        /// </summary>
        private ScriptType LoadProcessorScript()
        {
            // scripts can be c# or ironpython
            if(Path.GetExtension(mScriptFile) == ".cs")
            {
                return LoadCSharpScript();
            }
            else if(Path.GetExtension(mScriptFile) == ".py")
            {
                // load the python dynamically. External python libs need to be in sys.path
                mIronPythonTakeProcessor = null;
                try
                {
                    ScriptRuntime pyRuntime = Python.CreateRuntime();
                    // UseFile runs the module's top level. The scope is used dynamically, so
                    // ProcessTake is resolved at call time, and a missing function fails per take
                    // inside the worker's catch.
                    mIronPythonTakeProcessor = pyRuntime.UseFile(mScriptFile);
                }
                catch(System.Exception except)
                {
                    MessageBox.Show(string.Format("Failed to load python script {0}: {1}", mScriptFile, except.Message));
                    return ScriptType.Invalid;
                }
                
                return ScriptType.IronPython;
            }
            else
            {
                MessageBox.Show(string.Format("Unknow script type: {0}. Must C# (.cs file), or IronPython (.py file).", mScriptFile)); 

            }

            return ScriptType.Invalid;
        }

        private ScriptType LoadCSharpScript()
        {
            // read the source code into a string
            String scriptSourceCode = File.ReadAllText(mScriptFile);

                
            // load and compile the code
            mCSharpTakeProcessor = null;
            // iterate through a combination of evaluator setting to find something the compiles
            // try default dlls refs first, then given source code refs only, finally just the domain assemblies
            // don't need one of each, but doing this during load to figure how clips works without errors
            // and can then pick some sane default
            CSScriptLibrary.Evaluator evaluator = CSScriptLibrary.CSScript.Evaluator
                .ReferenceDomainAssemblies(DomainAssemblies.AllStatic)
                .ReferenceAssembliesFromCode(scriptSourceCode);

            Tuple<ITakeProcessingScript,string> loadResult = TryLoadCSharpScript(evaluator, scriptSourceCode);
            if(loadResult.Item1 != null)
            {
                mCSharpTakeProcessor = loadResult.Item1;
                return ScriptType.CSharp;
            }

            evaluator = CSScriptLibrary.CSScript.Evaluator.ReferenceAssembliesFromCode(scriptSourceCode);
            loadResult = TryLoadCSharpScript(evaluator, scriptSourceCode);
            if(loadResult.Item1 != null)
            {
                mCSharpTakeProcessor = loadResult.Item1;
                return ScriptType.CSharp;
            }

            loadResult = TryLoadCSharpScript(CSScriptLibrary.CSScript.Evaluator, scriptSourceCode);
            if(loadResult.Item1 != null)
            {
                mCSharpTakeProcessor = loadResult.Item1;
                return ScriptType.CSharp;
            }

            // try loading it as a script
            try
            {
                // load the script file and create an assembly to instantiate the class that implements the TakeProcessing interface
                AsmHelper scriptLoaded = new AsmHelper(CSScript.Load(mScriptFile, null, true));
                // find the name of the class implementing ITakeProcessingScript
                string scriptClassName = FindScriptClassName(scriptSourceCode, "TakeProcessorScript");
                // The cast throws if the named class does not implement ITakeProcessingScript; the
                // catch below turns that into a failed load.
                ITakeProcessingScript script = (ITakeProcessingScript)scriptLoaded.CreateObject(scriptClassName);
                loadResult = new Tuple<ITakeProcessingScript, string>(script, "");
            }
            catch( System.Exception except)
            {
                loadResult = new Tuple<ITakeProcessingScript, string>(null, except.Message);
            }
            
            if(loadResult.Item1 != null)
            {
                mCSharpTakeProcessor = loadResult.Item1;
                return ScriptType.CSharp;
            }
            
            // could not find any combo that resolves the script code into something the works
            MessageBox.Show("Exception loading script: " + loadResult.Item2);
            return ScriptType.Invalid;
        }

        private string GetPlatformCompilerOption()
        {
            // IntPtr.Size is 8 in a 64-bit process and 4 in a 32-bit one; the //css_co directive
            // asks the compiler for the matching platform.
            bool is64bitProcess = (IntPtr.Size == 8);
            if (is64bitProcess)
            {
                return "//css_co /platform:x64";
            }
            else
            {
                return "//css_co /platform:x86";
            }
        }

        /// <summary>
        /// update the progress bar value during the execution loop
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void ProgressChanged(object sender, ProgressChangedEventArgs args)
        {
            mTakeProgressBar.Value = args.ProgressPercentage;
        }

        private void TakeListItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // update the progress text in real time.
            TakeListItem item = sender as TakeListItem;
            if (item != null && e.PropertyName == "Message" )
            {
                // This runs on the worker thread when the script sets Message, so the text update
                // is marshalled to the UI thread.
                mProgressBarTextBlock.Dispatcher.Invoke(new Action(() => mProgressBarTextBlock.Text = item.Message));
            }
        }

        private void ClearFilesButton_Click(object sender, RoutedEventArgs e)
        {
            // This is reachable only while idle, since the button is disabled during a run.
            mTakesToProcess.Clear();
        }

        private void UIButtonsIsEnabled(bool enabled)
        {
            mScriptSelectButton.IsEnabled = enabled;
            mClearFilesButton.IsEnabled = enabled;
            mFileSelectButton.IsEnabled = enabled;
        }

        // Private data



        private string mScriptFile;
        private ObservableCollection<TakeListItem> mTakesToProcess = new ObservableCollection<TakeListItem>();
        private BackgroundWorker mScriptRunnerWorker = new BackgroundWorker();
        private ITakeProcessingScript mCSharpTakeProcessor;
        private dynamic mIronPythonTakeProcessor;
        private bool mScriptExecuteToggleIsEnabled = true;

    }
}
