namespace TakeProcessingScriptExecutor
{
	using System;
	using System.IO;
	using System.IO.IsolatedStorage;
	using System.Windows;

	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App : Application
	{
		/// <summary>
		/// Hold's the directory of the last script that was used to process a list of takes.
		/// </summary>
		public const string LastScriptFileDirProp = "LastScriptFileDir";

		/// <summary>
		/// Hold's the directory of the last listing of takes that were either opened or saved in the Script Execution window.
		/// </summary>
		public const string LastTakeFileDirProp = "LastTakeFileDir";

		/// <summary>
		/// Filename of the temp file where the settings will be saved.
		/// </summary>
		private string settingsFilename = "MotiveBatchProcessorSettings.txt";

		public App()
		{
		}

		/// <summary>
		/// Called when the app launches.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Application_Startup(object sender, System.Windows.StartupEventArgs e)
		{
			// Get path info for settings file.
			IsolatedStorageFile userStore = IsolatedStorageFile.GetUserStoreForDomain();

			// Only a missing settings file is handled here, which is the expected case on first
			// launch; isolated storage reports it wrapped in an IsolatedStorageException.
			try
			{
				// Open the settings file.
				using (IsolatedStorageFileStream stream = new IsolatedStorageFileStream(this.settingsFilename, FileMode.Open, userStore))
				using (StreamReader reader = new StreamReader(stream))
				{
					// Loop through every line.
					while (!reader.EndOfStream)
					{
						// The limit of 2 splits at the first comma only, so a value such as a
						// folder path with commas stays whole.
						string[] prop = reader.ReadLine().Split(new char[] { ',' }, 2);

						// Load each property and value into the app properties.
						this.Properties[prop[0]] = prop[1];
					}
				}
			}
			catch (Exception ex) when (ex is FileNotFoundException || ex.InnerException is FileNotFoundException)
			{
				// With no saved file, both directory keys get empty strings so later reads find an
				// entry.
				this.Properties[LastScriptFileDirProp] = "";
				this.Properties[LastTakeFileDirProp] = "";
				this.Properties["PropLoadException"] = ex.Message;
			}
		}

		/// <summary>
		/// Called when the app exits.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Application_Exit(object sender, System.Windows.ExitEventArgs e)
		{
			// Get path info for settings file.
			IsolatedStorageFile userStore = IsolatedStorageFile.GetUserStoreForDomain();

			// Open/create the settings file.
			using (IsolatedStorageFileStream stream = new IsolatedStorageFileStream(this.settingsFilename, FileMode.Create, userStore))
			using (StreamWriter writer = new StreamWriter(stream))
			{
				// Write each property to the file.
				foreach (string prop in this.Properties.Keys)
				{
					// One "key,value" line per property matches the first-comma split at startup,
					// so keys must not contain commas and no entry may contain line breaks.
					writer.WriteLine("{0},{1}", prop, this.Properties[prop]);
				}
			}
		}
	}
}
