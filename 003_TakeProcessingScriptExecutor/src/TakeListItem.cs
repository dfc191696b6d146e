namespace TakeProcessingScriptExecutor
{
	using System;
	using NMotive;
	using System.ComponentModel;

	/// <summary>
	/// Class to represent a take in the list.
	/// Properties will notify the view of any updates.
	/// </summary>
	public class TakeListItem : INotifyPropertyChanged, IEquatable<TakeListItem>
	{
		/// <summary>
		/// Take filename.
		/// </summary>
		private string mTakeName;

		/// <summary>
		/// Status message to be displayed.
		/// </summary>
		private string mMessage;

		/// <summary>
		/// Current progress of this take's processing.
		/// </summary>
		private uint mProgress;

		public string TakeName
		{
			get
			{
				return this.mTakeName;
			}
			set
			{
				this.mTakeName = value;
				this.OnPropertyChanged("TakeName");
			}
		}

		/// <summary>
		/// Equals and GetHashCode use this path as identity, so changing it while the item is in a
		/// hash-based collection makes it unfindable.
		/// </summary>
		public string TakeFilePath { get; set; }

		public ProgressIndicator ProgressIndicator { get; set; }

		public BackgroundWorker TakeProcessorWorker { get; set; }

		public string Message
		{
			get
			{
				return this.mMessage;
			}
			set
			{
				this.mMessage = value;
				this.OnPropertyChanged("Message");
			}
		}

		public uint Progress 
		{ 
			get
			{
				return this.mProgress;
			}
			set
			{
				this.mProgress = value;
				this.OnPropertyChanged("Progress");

				if(this.TakeProcessorWorker != null)
				{
					// The worker must have WorkerReportsProgress enabled, or ReportProgress
					// throws.
					this.TakeProcessorWorker.ReportProgress((int)this.mProgress);
				}
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Alerts any subscribers that the property was changed.
		/// </summary>
		/// <param name="name"></param>
		protected void OnPropertyChanged(string name)
		{
			// Copying to a local stops a handler removed between the check and the call from
			// causing a null call.
			PropertyChangedEventHandler handler = this.PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(name));
			}
		}

		/// <summary>
		/// Compare the takelist items by take filepath, NOT title!
		/// </summary>
		/// <param name="other"></param>
		/// <returns></returns>
		public bool Equals(TakeListItem other)
		{
			// Ordinal, case-sensitive match: items with the same path but different TakeName are
			// equal, while paths differing only in letter case are not.
			return this.TakeFilePath == other.TakeFilePath;
		}

		/// <summary>
		/// Override the default get hashcode so that filename is used instead of whatever the hell identifies a class instance.
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
			return this.TakeFilePath.GetHashCode();
		}
	}
}
