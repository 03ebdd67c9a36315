/*
 * Holds the chosen transcription ID and a done flag, raising PropertyChanged with the property's
 * name only when a setter gets a value different from the stored one.
 */
using System.ComponentModel;

namespace Solridex.InScribe.Windows.AppendTranscription
{
	public class AppendTranscriptionViewModel : INotifyPropertyChanged, ICanBeDone
	{
		private int? _TranscriptionID;
		private bool _IsDone;

		public event PropertyChangedEventHandler? PropertyChanged;

		private void OnPropertyChanged(string propertyName)
		{
			// The delegate is copied to a local so that a handler removed between the null check
			// and the call cannot leave it null at the call.
			PropertyChangedEventHandler? handler = PropertyChanged;

			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		public int? TranscriptionID
		{
			get { return this._TranscriptionID; }
			set
			{
				if (this._TranscriptionID != value)
				{
					this._TranscriptionID = value;
					OnPropertyChanged("TranscriptionID");
				}
			}
		}

		public bool IsDone
		{
			get { return this._IsDone; }
			set
			{
				if (this._IsDone != value)
				{
					this._IsDone = value;
					OnPropertyChanged("IsDone");
				}
			}
		}
	}
}
