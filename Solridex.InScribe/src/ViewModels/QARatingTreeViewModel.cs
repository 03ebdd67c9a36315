/*
 * Forms the node type of a tree. Each node has an identifier, a name, a link to its parent,
 * selection and expansion flags, and an observable list of child nodes. Every setter raises
 * PropertyChanged through the virtual OnPropertyChanged only on a real change, which lets derived
 * node types react to particular property names. Nothing here sets Parent when a child is added to
 * Items, so Parent and Items agree only if the code building the tree sets both.
 */
using System;
using System.Collections.ObjectModel;

namespace Solridex.InScribe.ViewModels
{
    public class QARatingTreeViewModel : System.ComponentModel.INotifyPropertyChanged
    {
        private Uri? _Id;

        private string? _Name;

        private QARatingTreeViewModel? _Parent;

        private bool? _IsSelected;

        private bool? _IsExpanded;

        private ObservableCollection<QARatingTreeViewModel>? _Items;

        public QARatingTreeViewModel()
        {
            // These assignments go through the virtual OnPropertyChanged, so a derived override
            // already runs here, before the derived constructor body. IsSelected moves from null
            // to false and IsExpanded from null to true, and each raises an event that has no
            // subscribers yet.
            IsSelected = false;
            IsExpanded = true;
            Items = new ObservableCollection<QARatingTreeViewModel>();
        }

        public Uri? Id
        {
            get
            {
                return _Id;
            }

            set
            {
                // Uri's equality operator compares the addresses, so only a different address
                // counts as a change.
                if (_Id != value)
                {
                    _Id = value;
                    OnPropertyChanged("Id");
                }
            }
        }

        public string? Name
        {
            get
            {
                return _Name;
            }

            set
            {
                if (_Name != value)
                {
                    _Name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        public QARatingTreeViewModel? Parent
        {
            get
            {
                return _Parent;
            }

            set
            {
                // Compares references, so only a different node object counts as a change, and
                // setting the same node again is silent.
                if (_Parent != value)
                {
                    _Parent = value;
                    OnPropertyChanged("Parent");
                }
            }
        }

        public bool? IsSelected
        {
            get
            {
                return _IsSelected;
            }

            set
            {
                bool? a = _IsSelected;
                bool? b = value;
                if (!(a.GetValueOrDefault() == b.GetValueOrDefault() & a.HasValue == b.HasValue))
                {
                    _IsSelected = value;
                    OnPropertyChanged("IsSelected");
                }
            }
        }

        public bool? IsExpanded
        {
            get
            {
                return _IsExpanded;
            }

            set
            {
                bool? a = _IsExpanded;
                bool? b = value;
                if (!(a.GetValueOrDefault() == b.GetValueOrDefault() & a.HasValue == b.HasValue))
                {
                    _IsExpanded = value;
                    OnPropertyChanged("IsExpanded");
                }
            }
        }

        public ObservableCollection<QARatingTreeViewModel>? Items
        {
            get
            {
                return _Items;
            }

            set
            {
                // Replacing the whole collection raises Items. Adding or removing children does
                // not, since those changes arrive through the collection's own CollectionChanged
                // event.
                if (_Items != value)
                {
                    _Items = value;
                    OnPropertyChanged("Items");
                }
            }
        }
        public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Protected and virtual so subclasses can hook in. An override has to call this base
        /// version, or the event will not be raised at all.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler? a = PropertyChanged;
            if (a != null)
            {
                a(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
