/*
 * Runs take-processing scripts in C# and Python against a take read from a file, and checks how
 * progress reported through TakeProcessingProgress lands on the TakeListItem. RunOnTake is the
 * shared path: it writes a small take file and records each property-change name the item raises.
 * It then opens the Take and hands it to the script together with a progress object bound to the
 * item.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CSScriptLibrary;
using IronPython.Hosting;
using NMotive;
using Xunit;

namespace TakeProcessingScriptExecutor.Tests
{
    /// <summary>
    /// The batch processor's script path as MainWindow runs it: scripts loaded the way it loads them, run
    /// on a take with its TakeProcessingProgress reporting into the take's TakeListItem.
    /// </summary>
    public class ScriptExecutionTests : IDisposable
    {
        /// <summary>
        /// CreateTempSubdirectory makes a new uniquely named folder for each instance, and xUnit
        /// creates one instance per test, so tests share no files.
        /// </summary>
        readonly string mDir = Directory.CreateTempSubdirectory("batch").FullName;

        public void Dispose() => Directory.Delete(mDir, true);

        string WriteFile(string name, string text)
        {
            string path = Path.Combine(mDir, name);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// The script starts a 4-step run and increments twice, leaving the item at 2 of 4,
        /// reported as 50.
        /// </summary>
        const string CSharpScript = @"using NMotive;

public class HalfwayScript : ITakeProcessingScript
{
    public Result ProcessTake(Take t, ProgressIndicator progress)
    {
        progress.Start(""trajectorizing"", 4);
        progress.IncrementProgress();
        progress.IncrementProgress();
        return new Result(true, t.Name + "" done"");
    }
}
";

        (Result, TakeListItem, List<string>) RunOnTake(Func<Take, ProgressIndicator, Result> script)
        {
            // Scripts read the name from the Take, which the assertions expect as 'walk' for the
            // file 'walk.tak'.
            TakeListItem item = new TakeListItem { TakeName = "walk.tak", TakeFilePath = WriteFile("walk.tak", "1,2,3\n") };
            List<string> changes = new List<string>();
            // The handler is attached before the script runs, so every change the progress object
            // makes is captured.
            item.PropertyChanged += (o, e) => changes.Add(e.PropertyName);
            // The result is computed inside the using block, so the take stays open for the whole
            // script run.
            using (Take take = new Take(item.TakeFilePath))
                return (script(take, new TakeProcessingProgress(item, take.Name)), item, changes);
        }

        [Fact]
        public void ProgressIndicatorReportsIntoTheTakeListItem()
        {
            TakeListItem item = new TakeListItem();
            TakeProcessingProgress progress = new TakeProcessingProgress(item, "walk");
            progress.Start("solving", 8);
            progress.IncrementProgress();
            progress.IncrementProgress();
            progress.IncrementProgress();
            // Three of eight steps is 37.5%, which the item shows as 37, so the percentage is
            // truncated to a whole number.
            Assert.Equal(37u, item.Progress);
            progress.SetMessage("labeling");
            Assert.Equal("Processing take walk: labeling", progress.Message);
            // 0.456 becomes 45 on both the item and the progress object, truncated rather than
            // rounded to 46.
            progress.SetProgress(0.456f);
            Assert.Equal((45u, 45u), (item.Progress, progress.Progress));
        }

        [Fact]
        public void CSharpScriptIsCompiledWithTheCompilerOptionAndRun()
        {
            // Before compiling, the evaluator references the assemblies loaded in the domain and
            // those named by the script's own using lines.
            Evaluator evaluator = CSScript.Evaluator.ReferenceDomainAssemblies(DomainAssemblies.AllStatic).ReferenceAssembliesFromCode(CSharpScript);
            // The leading //css_co line passes a compiler option, and the script must still
            // compile and load as an ITakeProcessingScript.
            ITakeProcessingScript script = evaluator.LoadCode<ITakeProcessingScript>("//css_co /platform:x64" + Environment.NewLine + CSharpScript);

            var (result, item, changes) = RunOnTake(script.ProcessTake);
            Assert.True(result.Success);
            Assert.Equal("walk done", result.Message);
            Assert.Equal(50u, item.Progress);
            Assert.Equal("Processing take walk: trajectorizing", item.Message);
            // Contains rather than an exact list, since one call can raise more than one change.
            Assert.Contains("Progress", changes);
        }

        [Fact]
        public void PythonScriptProcessTakeIsCalledOnItsScope()
        {
            string file = WriteFile("halfway.py", @"import clr
clr.AddReference('NMotive')
from NMotive import Result

def ProcessTake(take, progress):
    progress.Start('smoothing', 2)
    progress.IncrementProgress()
    return Result(True, take.Name + ' smoothed')
");
            // UseFile runs the script file and returns its scope; ProcessTake is then called
            // through dynamic dispatch with the same take and progress objects the C# script gets.
            dynamic scope = Python.CreateRuntime().UseFile(file);
            var (result, item, _) = RunOnTake((take, progress) => scope.ProcessTake(take, progress));
            Assert.True(result.Success);
            Assert.Equal("walk smoothed", result.Message);
            // One of two steps gives 50.
            Assert.Equal(50u, item.Progress);
        }
    }
}
