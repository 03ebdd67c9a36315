/*
 * Holds a training program's identifier, name and lesson list as bindable state. Each setter first
 * compares the new value with its backing field, so assigning the current value raises nothing.
 * Any real change goes through the private OnPropertyChanged helper, which raises PropertyChanged
 * with the property's name.
 */
namespace Solridex.InScribe.ViewModels
{
    using System.Collections.ObjectModel;
    using System.ComponentModel;

    using Solridex.Core.Extensions;

    public class TrainingProgramViewModel : INotifyPropertyChanged
    {
        #region Fields
        /// <summary>
        /// Id and Name start as null until first assigned, even though their types are non-nullable
        /// strings.
        /// </summary>
        private string _Id;
        private string _Name;
        private ObservableCollection<TrainingLessonViewModel>? _TrainingLessons;
        #endregion

        #region Properties
        public string Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                if (this._Id != value)
                {
                    this._Id = value;
                    this.OnPropertyChanged("Id");
                }
            }
        }

        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                if (this._Name != value)
                {
                    this._Name = value;
                    this.OnPropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// Replacing the whole collection raises TrainingLessons; adding or removing lessons inside
        /// the existing collection raises only the collection's own CollectionChanged, not this
        /// event.
        /// </summary>
        public ObservableCollection<TrainingLessonViewModel>? TrainingLessons
        {
            get
            {
                return this._TrainingLessons;
            }
            set
            {
                if (this._TrainingLessons != value)
                {
                    this._TrainingLessons = value;
                    this.OnPropertyChanged("TrainingLessons");
                }
            }
        }
        #endregion

        #region Events
        public event PropertyChangedEventHandler? PropertyChanged;
        #endregion


        #region Methods
        private void OnPropertyChanged(string propertyName)
        {
            var handler = this.PropertyChanged;

            handler?.Invoke(this, 
                new PropertyChangedEventArgs(propertyName));
        }
        #endregion

    }
}
