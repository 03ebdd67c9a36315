/*
 * Wraps a single string as a bindable item: the setter stores a differing string and raises
 * PropertyChanged named Value through the private helper, which copies the delegate locally before
 * invoking it.
 */
namespace Solridex.InScribe.ViewModels
{
    using System.ComponentModel;

    using Solridex.Core.Extensions;

    public class UserFieldChoiceViewModel : INotifyPropertyChanged
    {
        #region Fields
        /// <summary>
        /// Starts as null until first set, though typed as non-nullable; comparison is ordinal, so
        /// a change of letter case alone raises the event.
        /// </summary>
        private string _Value;
        #endregion

        #region Events
        public event PropertyChangedEventHandler? PropertyChanged;
        #endregion
        #region Methods
        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler? handler = this.PropertyChanged;
            
            handler?.Invoke(this, 
                new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region Properties
        public string Value
        {
            get
            {
                return this._Value;
            }
            set
            {
                if (this._Value != value)
                {
                    this._Value = value;
                    this.OnPropertyChanged("Value");
                }
            }
        }
        #endregion
    }
}
