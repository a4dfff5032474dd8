/*
 * Holds the input of one calculation: section sizes h, b, ht and bt, span values L and kL, offsets
 * a1–a4, a concrete, ten Rebar objects and a list of Combination objects. Setting rebar_long_class
 * pushes one class string into the eight Au and As bars through Rebar.set, and rebar_cross_class
 * does the same for Asw1 and Asw2. The indexer gives IDataErrorInfo range checks for the geometry.
 * The Rebar, class and at properties raise PropertyChanged so bound views refresh. Derived types
 * such as Fplate fill these values in their constructor and read them back when computing.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Farro.Model
{
    class Construction : IDataErrorInfo, INotifyPropertyChanged
    {
        /// <summary>
        /// Created eagerly so a derived constructor can call concrete.set without assigning a
        /// Concrete first; replacing it through the concrete property raises no PropertyChanged.
        /// </summary>
        private Concrete _concrete = new Concrete();

        /// <summary>
        /// Every bar exists from construction on, because the rebar_long_class setter calls set on
        /// these fields directly and would throw a NullReferenceException on null.
        /// </summary>
        private Rebar _Au1 = new Rebar();
        private Rebar _Au2 = new Rebar();
        private Rebar _Au3 = new Rebar();
        private Rebar _Au4 = new Rebar();

        private Rebar _As1 = new Rebar();
        private Rebar _As2 = new Rebar();
        private Rebar _As3 = new Rebar();
        private Rebar _As4 = new Rebar();

        private Rebar _Asw1 = new Rebar();
        private Rebar _Asw2 = new Rebar();

        /// <summary>
        /// Only records the last string applied through the properties below; changing one bar's
        /// Class directly does not update it.
        /// </summary>
        private string _rebar_long_class;
        private string _rebar_cross_class;

        /// <summary>
        /// These notify on change; Fplate writes at1 from the thermal calculation and sets at2 to
        /// 0.
        /// </summary>
        private double _at1;
        private double _at2;
        private double _at3;
        private double _at4;

        /// <summary>
        /// A property, so that the views bind to it by name; each Combination carries its own
        /// reinforcement, forces and results.
        /// </summary>
        public ObservableCollection<Combination> combinations { get; set; } = new ObservableCollection<Combination>();

        public string Name { get; set; }
        /// <summary>
        /// Passed as is to thermal_calculation in Fplate.
        /// </summary>
        public Int32 REI { get; set; }

        public Concrete concrete
        {
            set { _concrete = value; }
            get { return _concrete; }
        }

        /// <summary>
        /// Assigning a new Rebar replaces the object that later rebar_long_class calls will update;
        /// the current class string is not reapplied to the new object.
        /// </summary>
        public Rebar Au1
        {
            set
            {
                _Au1 = value;
                OnPropertyChanged("Au1");
            }
            get { return _Au1; }
        }

        public Rebar Au2
        {
            set
            {
                _Au2 = value;
                OnPropertyChanged("Au2");
            }
            get { return _Au2; }
        }

        public Rebar Au3
        {
            set
            {
                _Au3 = value;
                OnPropertyChanged("Au3");
            }
            get { return _Au3; }
        }

        public Rebar Au4
        {
            set
            {
                _Au4 = value;
                OnPropertyChanged("Au4");
            }
            get { return _Au4; }
        }

        public Rebar As1
        {
            set
            {
                _As1 = value;
                OnPropertyChanged("As1");
            }
            get { return _As1; }
        }


        public Rebar As2
        {
            set
            {
                _As2 = value;
                OnPropertyChanged("As2");
            }
            get { return _As2; }
        }


        public Rebar As3
        {
            set
            {
                _As3 = value;
                OnPropertyChanged("As3");
            }
            get { return _As3; }
        }


        public Rebar As4
        {
            set
            {
                _As4 = value;
                OnPropertyChanged("As4");
            }
            get { return _As4; }
        }


        public string rebar_long_class
        {
            // Rebar.set with only a class also resets each bar's S to 0 and T to 20, so class
            // changes must come before temperatures are assigned, as Fplate does.
            set
            {
                _rebar_long_class = value;
                _Au1.set(_rebar_long_class);
                _Au2.set(_rebar_long_class);
                _Au3.set(_rebar_long_class);
                _Au4.set(_rebar_long_class);

                _As1.set(_rebar_long_class);
                _As2.set(_rebar_long_class);
                _As3.set(_rebar_long_class);
                _As4.set(_rebar_long_class);

                OnPropertyChanged("rebar_long_class");
            }
            get { return _rebar_long_class; }
        }

        public Rebar Asw1
        {
            set
            {
                _Asw1 = value;
                OnPropertyChanged("Asw1");
            }
            get { return _Asw1; }
        }
        public Rebar Asw2
        {
            set
            {
                _Asw2 = value;
                OnPropertyChanged("Asw2");
            }
            get { return _Asw2; }
        }

        public string rebar_cross_class
        {
            // Same rule as rebar_long_class: S and T of Asw1 and Asw2 are reset to 0 and 20.
            set
            {
                _rebar_cross_class = value;
                _Asw1.set(_rebar_cross_class);
                _Asw2.set(_rebar_cross_class);
                OnPropertyChanged("rebar_cross_class");
            }
            get { return _rebar_cross_class; }
        }

        
        /// <summary>
        /// Plain auto-properties with no change notification; the indexer below checks them on
        /// demand.
        /// </summary>
        public double h { get; set; }
        public double b { get; set; }
        public double ht { get; set; }
        public double bt { get; set; }

        public double L { get; set; }
        public double kL { get; set; }

        public double a1 { get; set; }
        public double a2 { get; set; }
        public double a3 { get; set; }
        public double a4 { get; set; }

        public double at1
        {
            set  { _at1 = value;
                   OnPropertyChanged("at1");
            }
            get { return _at1; }
        }

        public double at2
        {
            set  { _at2 = value;
                  OnPropertyChanged("at2");
            }
            get { return _at2; }
        }

        public double at3
        {
            set { _at3 = value;
                  OnPropertyChanged("at3");
            }
            get { return _at3; }
        }

        public double at4
        {
            set  {  _at4 = value;
                    OnPropertyChanged("at4");
            }
            get { return _at4; }
        }

        /// <summary>
        /// Returns "error" for an out-of-range value and null otherwise, including for any name not
        /// listed. Bounds are read at query time: with h = 0.200, a1 must lie strictly between 0
        /// and 0.100, so Fplate's 0.030 passes; kL accepts 0.5 to 2 inclusive.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string result = null;
                switch (columnName)
                {
                    case "h":
                        if (h <= 0) result = "error";
                        break;
                    case "b":
                        if (b <= 0) result = "error";
                        break;
                    case "ht":
                        if (ht <= 0) result = "error";
                        break;
                    case "bt":
                        if (bt <= 0) result = "error";
                        break;

                    case "L":
                        if (L <= 0) result = "error";
                        break;

                    case "kL":
                        if (kL < 0.5 || kL > 2) result = "error";
                        break;

                    case "a1":
                        if (a1 <= 0 || a1 >= h / 2) result = "error";
                        break;
                    case "a2":
                        if (a2 <= 0 || a2 >= h / 2) result = "error";
                        break;
                    case "a3":
                        if (a3 <= 0 || a3 >= h / 2) result = "error";
                        break;
                    case "a4":
                        if (a4 <= 0 || a4 >= h / 2) result = "error";
                        break;

                }
                return result;
            }
        }

        public string Error
        {
            get { return null; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every setter passes its name explicitly; the null check skips raising when nothing has
        /// subscribed.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string prop = "")  // Implement INotifyPropertyChanged interface
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(prop));
        }
    }
}
